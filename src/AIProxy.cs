/*
 * Copies an AI component's skin material, movement speeds, targeting flag, ranges and Mine flag
 * into public fields, and writes them back onto another AI component. The material is kept as an
 * AssetReference and loaded again by guid when the values are applied. GetAssetReferences returns
 * that one material, or an empty array when there is none.
 */
using UnityEngine;

/// <summary>
/// The C10 enemy's AI, which the converters turn into the C16 Enemy's settings.
/// </summary>
public class AIProxy : ComponentProxy
{
    public AssetReference skinMaterial;
    public float runSpeed;
    public float walkSpeed;
    public float rotationSpeed;
    public bool targetPlayer;
    public float dontComeCloserRange;
    public float shootRange;
    public float attackRange;
    public float listenRange;
    public bool Mine;

    public override void ReadFrom(Component component)
    {
	var ai = (AI)component;
	// A missing material stays null, so ApplyTo later clears the target's material instead of
	// loading one.
	skinMaterial = (null != ai.skinMaterial) ? new AssetReference(ai.skinMaterial) : null;
	runSpeed = ai.runSpeed;
	walkSpeed = ai.walkSpeed;
	rotationSpeed = ai.rotationSpeed;
	targetPlayer = ai.targetPlayer;
	dontComeCloserRange = ai.dontComeCloserRange;
	shootRange = ai.shootRange;
	attackRange = ai.attackRange;
	listenRange = ai.listenRange;
	Mine = ai.Mine;
    }

    public override void ApplyTo(Component component)
    {
	var ai = (AI)component;
	// Load returns null when the guid names no asset, so the target then ends up with no material.
	ai.skinMaterial = (null != skinMaterial) ? skinMaterial.Load<Material>() : null;
	ai.runSpeed = runSpeed;
	ai.walkSpeed = walkSpeed;
	ai.rotationSpeed = rotationSpeed;
	ai.targetPlayer = targetPlayer;
	ai.dontComeCloserRange = dontComeCloserRange;
	ai.shootRange = shootRange;
	ai.attackRange = attackRange;
	ai.listenRange = listenRange;
	ai.Mine = Mine;
    }

    public override AssetReference[] GetAssetReferences()
    {
	return (null != skinMaterial) ? new[] { skinMaterial } : new AssetReference[0];
    }
}
