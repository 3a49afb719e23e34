/// <summary>
/// Stands for a EnemyStateMachine; the converters only move it whole.
/// </summary>
public class EnemyStateMachineProxy : ComponentProxy
{
}
