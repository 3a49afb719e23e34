using UnityEngine;

/// <summary>
/// The C16 enemy's state machine; the exporter only needs it to be there.
/// </summary>
public class EnemyStateMachine : MonoBehaviour
{
}
