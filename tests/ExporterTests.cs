using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using LitJson.Extensions;
using UnityEditor;
using UnityEngine;
using Xunit;

public class ExporterTests : TestBase
{
    /// <summary>
    /// Each array is the ordered component list, after the Transform, that GameObjectIdentifier
    /// expects for one kind. The C16 spider bot is the C16_3 list plus a trailing Rigidbody, and
    /// the C16 barrel is the C10 barrel list plus Stats.
    /// </summary>
    static readonly Type[] C10Enemy = { typeof(CharacterController), typeof(AI), typeof(CharacterDamage), typeof(NPCAttack), typeof(AudioSource) };
    static readonly Type[] C16Enemy = { typeof(NavMeshAgent), typeof(BoxCollider), typeof(Enemy), typeof(EnemyStateMachine), typeof(EnemyWeapon), typeof(Stats), typeof(AudioSource), typeof(Rigidbody) };
    static readonly Type[] C10Bot = { typeof(AudioSource), typeof(ExplosiveObject), typeof(CharacterController), typeof(AI) };
    static readonly Type[] C16_3Bot = { typeof(NavMeshAgent), typeof(BoxCollider), typeof(ExplosiveObject), typeof(Enemy), typeof(EnemyStateMachine), typeof(Stats), typeof(AudioSource) };
    static readonly Type[] C16Bot = C16_3Bot.Append(typeof(Rigidbody)).ToArray();
    static readonly Type[] C10Barrel = { typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(Rigidbody), typeof(AudioSource), typeof(ExplosiveObject) };
    static readonly Type[] C16Barrel = C10Barrel.Append(typeof(Stats)).ToArray();

    static GameObject Obj(string name, params Type[] types)
    {
        var go = new GameObject(name);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Registering again under a guid used before makes later lookups of that guid find the new
    /// object, which the placement tests use to swap the kind behind a prefab.
    /// </summary>
    static GameObject Prefab(string guid, params Type[] types)
    {
        var prefab = Obj("Prefab" + guid, types);
        AssetDatabase.Register(prefab, "Assets/" + guid + ".prefab", guid);
        return prefab;
    }

    static GameObject Instance(GameObject prefab, string name)
    {
        var go = (GameObject)PrefabUtility.InstantiatePrefab(prefab, null);
        go.name = name;
        return go;
    }

    /// <summary>
    /// Gives each C10 field a distinct value that ConvertsAC10EnemyOntoTheC16Prefab then looks for
    /// on the converted components; the skin is registered under guid skin so the result can refer
    /// to it by guid.
    /// </summary>
    static GameObject C10EnemyWithValues(string name)
    {
        var go = Obj(name, C10Enemy);
        go.transform.position = new Vector3(1, 2, 3);
        var skin = new Material(null);
        AssetDatabase.Register(skin, "Assets/skin.mat", "skin");
        var cc = go.GetComponent<CharacterController>();
        cc.radius = 0.7f; cc.height = 1.8f;
        var ai = go.GetComponent<AI>();
        ai.skinMaterial = skin; ai.runSpeed = 6; ai.walkSpeed = 2; ai.rotationSpeed = 4; ai.targetPlayer = true;
        ai.dontComeCloserRange = 1.5f; ai.shootRange = 20; ai.attackRange = 30; ai.listenRange = 40; ai.Mine = true;
        go.GetComponent<CharacterDamage>().hitPoints = 80;
        var a = go.GetComponent<NPCAttack>();
        a.range = 50; a.fireRate = 0.2f; a.burstShots = 3; a.force = 5; a.damage = 12; a.bulletsPerClip = 30; a.flashTime = 0.1f; a.randomShots = 2;
        return go;
    }

    [Fact]
    public void IdentifiesKindsByExactComponentLists()
    {
        var id = new GameObjectIdentifier();
        // The name-list form must start with Transform, as on a real object.
        Assert.Equal(RecognizedType.C10ExplosiveBarrel, id.Identify(new[] { "Transform", "MeshFilter", "MeshRenderer", "MeshCollider", "Rigidbody", "AudioSource", "ExplosiveObject" }));
        var enemy = Obj("E", C16Enemy);
        Assert.Equal(RecognizedType.C16Enemy, id.Identify(enemy));
        Assert.Equal(RecognizedType.C16Enemy, id.Identify(new GameObjectProxy(enemy)));
        Assert.Equal(RecognizedType.C16_3SpiderBot, id.Identify(Obj("B", C16_3Bot)));
        // These are the C10Bot components in another order, so matching goes by exact sequence,
        // not by set.
        Assert.Equal(RecognizedType.Unrecognized, id.Identify(new[] { "Transform", "AI", "CharacterController", "AudioSource", "ExplosiveObject" }));
        // The enemy already has a Rigidbody from C16Enemy; one more lengthens its list, and the
        // fresh proxy built below sees that.
        enemy.AddComponent<Rigidbody>();
        Assert.Equal(RecognizedType.Unrecognized, id.Identify(new GameObjectProxy(enemy)));
    }

    [Fact]
    public void CapturesAGroupComparesItAndListsItsReferences()
    {
        var prefab = Prefab("g21", C16Enemy);
        var skin = new Material(null);
        AssetDatabase.Register(skin, "Assets/skin.mat", "skin");
        var a = Instance(prefab, "A");
        var b = Instance(prefab, "B");
        a.GetComponent<Enemy>().skinMaterial = b.GetComponent<Enemy>().skinMaterial = skin;
        var loose = Obj("Loose", C10Barrel);
        var objects = new[] { a, b, loose };
        var group = new GameObjectProxyGroup(objects);

        // Both instances come from one prefab, so the set holds one guid; the loose barrel is no
        // prefab instance and adds none.
        Assert.Equal(new HashSet<string> { "g21" }, group.GetPrefabReferences());
        // Asset references are not deduplicated: each instance's skin material gives its own
        // entry.
        Assert.Equal(new[] { "Assets/skin.mat", "Assets/skin.mat" }, group.GetAllAssetReferences().Select(r => r.path));
        var lines = group.ToString().Split('\n');
        // The header counts every object, the loose barrel too, and the trailing newline leaves an
        // empty last element after Split.
        Assert.Equal(new[] { "EnemyHordeProxy containing 3 enemies", "- " + group.objects[0], "- " + group.objects[1], "- " + group.objects[2], "" }, lines);
        Assert.Contains("\"name\":\"A\"", lines[1]);

        var again = new GameObjectProxyGroup(objects);
        Assert.Equal(group, again);
        Assert.Equal(group.GetHashCode(), again.GetHashCode());
        // Equality depends on order and on the values captured when a group is made: reordering,
        // or changing Health and capturing again, gives an unequal group.
        Assert.NotEqual(group, new GameObjectProxyGroup(new[] { b, a, loose }));
        a.GetComponent<Stats>().Health = 1;
        Assert.NotEqual(group, new GameObjectProxyGroup(objects));
    }

    [Fact]
    public void PlacesAGroupOntoItsPrefabsWithAndWithoutUpdatingThem()
    {
        var c10 = Prefab("g22", C10Enemy);
        var instance = Instance(c10, "E");
        instance.transform.position = new Vector3(1, 2, 3);
        instance.GetComponent<CharacterDamage>().hitPoints = 80;
        var group = new GameObjectProxyGroup(new[] { instance, Obj("Loose", C16Enemy) });

        // An existing object named Enemies is taken as the parent rather than a new one being
        // made.
        var enemies = new GameObject("Enemies");
        var same = group.PlaceInScene("Enemies");
        Assert.Same(enemies, same.parent);
        // The prefab instance is placed; the loose enemy has no prefab and counts as not created.
        Assert.Equal((1, 1), (same.objectsCreated, same.objectsNotCreated));
        var placed = enemies.transform.GetChild(0).gameObject;
        Assert.Equal(("E", 80f), (placed.name, placed.GetComponent<CharacterDamage>().hitPoints));
        Assert.Equal(new Vector3(1, 2, 3), placed.transform.position);
        Assert.Same(c10, PrefabUtility.GetCorrespondingObjectFromSource(placed));

        // The asset at that guid becomes a C16 enemy.
        var c16 = Prefab("g22", C16Enemy);
        c16.GetComponent<Stats>().Health = 5;
        // Without updating, the now C16 prefab is instantiated as is: its Health of 5 stays, while
        // the captured position is still applied.
        var kept = group.PlaceInScene("Horde");
        var asIs = kept.parent.transform.GetChild(0).gameObject;
        Assert.Equal(5, asIs.GetComponent<Stats>().Health);
        Assert.Equal(new Vector3(1, 2, 3), asIs.transform.position);

        var updated = group.PlaceInScene("Horde", true);
        // Unlike the empty Enemies object reused above, the Horde parent from the previous call,
        // which already holds a child, is not returned again.
        Assert.NotSame(kept.parent, updated.parent);
        Assert.Equal((1, 1), (updated.objectsCreated, updated.objectsNotCreated));
        var converted = updated.parent.transform.GetChild(0).gameObject;
        Assert.Equal(RecognizedType.C16Enemy, new GameObjectIdentifier().Identify(converted));
        // Health 80 comes from the captured C10 hitPoints through the conversion.
        Assert.Equal(80, converted.GetComponent<Stats>().Health);
        Assert.Same(c16, PrefabUtility.GetCorrespondingObjectFromSource(converted));
    }

    [Fact]
    public void PlacingCreatesNothingWhenThePrefabIsGoneOrTheConversionFails()
    {
        var group = new GameObjectProxyGroup(new[] { Instance(Prefab("gone", C10Barrel), "Barrel") });
        // The guid now leads to a C10 enemy, which a captured barrel cannot be converted onto.
        Prefab("gone", C10Enemy);
        var failed = group.PlaceInScene("Enemies", true);
        Assert.Equal((0, 1), (failed.objectsCreated, failed.objectsNotCreated));
        Assert.Contains("Error: Could not import object \"Barrel\" (type: ExplosiveBarrel) onto prefab type MainCharacter", Host.Log);
        // With a guid that has no registered asset, placing fails even without updating.
        group.objects[0].prefabDetails.guid = "unknown";
        var missing = group.PlaceInScene("Enemies");
        // Both failing calls used the same parent and left it with no children.
        Assert.Same(failed.parent, missing.parent);
        Assert.Equal((0, 1), (missing.objectsCreated, missing.objectsNotCreated));
        Assert.Equal(0, failed.parent.transform.childCount);
    }

    [Fact]
    public void ConvertsAC10EnemyOntoTheC16Prefab()
    {
        var prefab = Prefab("c16", C16Enemy);
        // Changed on the prefab to show that the converted attackRange array is not taken from it
        // and the prefab is left untouched.
        prefab.GetComponent<Enemy>().properties.attackRange.value[0] = 9;
        var c10 = new GameObjectProxy(C10EnemyWithValues("Grunt"));
        var c16 = Converter.UpdateIfNeeded(c10, prefab);

        Assert.Equal("Grunt", c16.name);
        // Transform (index 0) and AudioSource (index 5 in C10Enemy, 7 in C16Enemy) keep the very
        // same proxy objects.
        Assert.Same(c10.components[0].proxy, c16.components[0].proxy);
        Assert.Same(c10.components[5].proxy, c16.components[7].proxy);
        var nav = (NavMeshAgentProxy)c16.components[1].proxy;
        // NavMeshAgent radius and height come from the CharacterController.
        Assert.Equal((0.7f, 1.8f), (nav.radius, nav.height));
        var e = (EnemyProxy)c16.components[3].proxy;
        Assert.Equal("skin", e.skinMaterial.guid);
        // Walk and run copy walkSpeed 2 and runSpeed 6, but rotation comes out 10 from a
        // rotationSpeed of 4, so it is not a plain copy for this kind.
        Assert.Equal((2f, 6f, 10f), (e._speed.walk, e._speed.run, e._speed.rotation));
        // attack follows targetPlayer and explode follows Mine.
        Assert.Equal((true, true), (e._behaviour.attack, e._behaviour.explode));
        // The C10 names shift: dontComeCloserRange 1.5 becomes stop, shootRange 20 attack,
        // attackRange 30 follow and listenRange 40 listen.
        Assert.Equal((1.5f, 20f, 30f, 40f), (e._distance.stop, e._distance.attack, e._distance.follow, e._distance.listen));
        Assert.Equal(new[] { .3f, .5f, .8f }, e._properties.attackRange.value);
        Assert.Equal(9, prefab.GetComponent<Enemy>().properties.attackRange.value[0]);
        var w = ((EnemyWeaponProxy)c16.components[5].proxy).properties;
        // No value set on the C10 enemy gives the -0.9 to 0.9 inaccuracy; maxBullets takes
        // bulletsPerClip 30.
        Assert.Equal((50f, -.9f, .9f, .2f, 3, 5f, 12f, 30, .1f, 2),
            (w.range, w.inaccuracy.min, w.inaccuracy.max, w.fireRate, w.burstShots, w.force, w.damage, w.maxBullets, w.flashTime, w.randomShots));
        var s = (StatsProxy)c16.components[6].proxy;
        // Both max and current health take hitPoints 80.
        Assert.Equal((80f, 80f), (s.maxHealth, s.health));
    }

    [Fact]
    public void ConvertsSpiderBotsAndBarrelsOntoTheirC16Prefabs()
    {
        var bot16 = Prefab("bot16", C16Bot);
        var c10 = Obj("Bot", C10Bot);
        var ai = c10.GetComponent<AI>();
        ai.walkSpeed = 1; ai.runSpeed = 2; ai.rotationSpeed = 3; ai.Mine = true;
        c10.GetComponent<CharacterController>().height = 0.4f;
        var fromC10 = Converter.UpdateIfNeeded(new GameObjectProxy(c10), bot16);
        // In C16Bot order, Enemy is index 4, NavMeshAgent 1 and AudioSource 7.
        var e = (EnemyProxy)fromC10.components[4].proxy;
        // Unlike the C10 enemy's, the bot's rotationSpeed of 3 comes through unchanged.
        Assert.Equal((1f, 2f, 3f, true), (e._speed.walk, e._speed.run, e._speed.rotation, e._behaviour.explode));
        Assert.Equal(0.4f, ((NavMeshAgentProxy)fromC10.components[1].proxy).height);
        Assert.IsType<AudioSourceProxy>(fromC10.components[7].proxy);

        var c16_3 = Obj("Bot3", C16_3Bot);
        // Values already on a C16_3 bot carry over, and the added Rigidbody makes the result a
        // C16SpiderBot.
        c16_3.GetComponent<Enemy>().distance = new Enemy.DistanceSettings { stop = 7 };
        c16_3.GetComponent<NavMeshAgent>().radius = 0.9f;
        var from16_3 = Converter.UpdateIfNeeded(new GameObjectProxy(c16_3), bot16);
        Assert.Equal(7, ((EnemyProxy)from16_3.components[4].proxy)._distance.stop);
        Assert.Equal(0.9f, ((NavMeshAgentProxy)from16_3.components[1].proxy).radius);
        Assert.Equal(RecognizedType.C16SpiderBot, new GameObjectIdentifier().Identify(from16_3));

        var barrel = new GameObjectProxy(Obj("Barrel", C10Barrel));
        var fromBarrel = Converter.UpdateIfNeeded(barrel, Prefab("barrel16", C16Barrel));
        // maxHealth 50 is supplied by the conversion, since the C10 barrel has no Stats; its
        // ExplosiveObject at index 6 keeps its proxy.
        Assert.Equal(50, ((StatsProxy)fromBarrel.components[7].proxy).maxHealth);
        Assert.Same(barrel.components[6].proxy, fromBarrel.components[6].proxy);
        Assert.Contains("Converting Barrels", Host.Log);
    }

    [Fact]
    public void ConverterGivesNullForTheSameKindAndLogsAnErrorForAnUnsupportedPair()
    {
        var enemy = new GameObjectProxy(Obj("E", C16Enemy));
        // The same kind gives null and, as the empty log shows, logs nothing.
        Assert.Null(Converter.UpdateIfNeeded(enemy, Prefab("e", C16Enemy)));
        Assert.Empty(Host.Log);
        // An enemy onto a spider bot prefab is unsupported: null plus exactly one error line.
        Assert.Null(Converter.UpdateIfNeeded(enemy, Prefab("bot", C16Bot)));
        Assert.Equal("Error: Could not import object \"E\" (type: Enemy) onto prefab type ZombieProSpawned", Host.Log.Single());
    }

    [Fact]
    public void ConvertsAC10AmmoPickup()
    {
        var c10 = Instance(Prefab("ammo10", typeof(BoxCollider), typeof(AmmoPickup), typeof(Rigidbody), typeof(MeshFilter), typeof(MeshRenderer)), "Ammo");
        c10.GetComponent<AmmoPickup>().ammoToAdd = 30;
        c10.GetComponent<AmmoPickup>().weaponNumber = 2;
        var p10 = new GameObjectProxy(c10);
        // The target is no prefab instance. The result keeps the source's name and prefab guid but
        // takes the target's component list, which identifies as AmmoUziInBox.
        var c16 = C10AmmoPickup.ConvertC10ToC16AmmoPickup(p10, new GameObjectProxy(Obj("Box", typeof(BoxCollider), typeof(AmmoPickup), typeof(Rigidbody))));
        Assert.Equal(("Ammo", "ammo10"), (c16.name, c16.prefabDetails.guid));
        Assert.Same(p10.components[0].proxy, c16.components[0].proxy);
        var a = (AmmoPickupProxy)c16.components[2].proxy;
        // AmmoPickup sits at index 2 in both lists and carries ammoToAdd and weaponNumber over.
        Assert.Equal((30, 2), (a.ammoToAdd, a.weaponNumber));
        Assert.Equal(RecognizedType.AmmoUziInBox, new GameObjectIdentifier().Identify(c16));
    }

    [Fact]
    public void ComparisonToolExportsReadsFormatsAndComparesEnemies()
    {
        // IdentifyGameObjects writes object.json into this folder under Application.dataPath.
        var dir = Path.Combine(Application.dataPath, "EnemyExporter/Comparisons/Scripts/jsonData");
        Directory.CreateDirectory(dir);
        var enemy = Obj("Grunt", C16Enemy);
        enemy.transform.position = new Vector3(1, 2, 3);
        enemy.GetComponent<Stats>().MaxHealth = 40;
        Obj("Barrel", C16Barrel); // recognized, not written
        var tool = Obj("Tool", typeof(ComparisonTool)).GetComponent<ComparisonTool>();
        tool.IdentifyGameObjects();
        // The first export becomes oldObject.json, so after the second export the two files hold
        // MaxHealth 40 and 50.
        File.Move(Path.Combine(dir, "object.json"), Path.Combine(dir, "oldObject.json"));
        enemy.GetComponent<Stats>().MaxHealth = 50;
        enemy.GetComponent<EnemyWeapon>().properties.inaccuracy = new FloatRange(-1, 2);
        tool.IdentifyGameObjects();

        // One frame runs with P down. No loader for the first list is called, so enumEntries is
        // expected to be filled by that frame, while GetJsonFile1 reads the second file.
        Host.PressKey(KeyCode.P);
        Host.Step();
        tool.GetJsonFile1();
        Assert.Equal(new[] { "Grunt" }, tool.enumEntries);
        Assert.Equal(new[] { "Grunt" }, tool.enumEntries1);
        tool.GetFormatedString(0);
        tool.GetFormatedString1(0);
        // Type, name, layer, tag, position and rotation come first, then one line per component
        // field, with object-valued fields written as JSON.
        Assert.StartsWith("type: Enemy\nname: Grunt\nlayer: 0\ntag: Untagged\npositionX: 1\npositionY: 2\npositionZ: 3\nrotationX: 0\n", tool.formattedValues);
        Assert.EndsWith("Stats maxHealth: 50\n", tool.formattedValues);
        Assert.Contains("EnemyWeapon Inaccuracy: {\"min\":-1,\"max\":2}\n", tool.formattedValues);
        Assert.EndsWith("Stats maxHealth: 40\n", tool.formattedValues1);
        tool.CompareObjects();
        // Each field gives one line with a space before the newline; position matches in both
        // files, while inaccuracy and maxHealth differ.
        Assert.StartsWith("type values are equal! \n", tool.comparisonString);
        Assert.Contains("positionZ values are equal! \n", tool.comparisonString);
        Assert.Contains("EnemyWeapon Inaccuracy values are NOT equal! \n", tool.comparisonString);
        Assert.EndsWith("Stats maxHealth values are NOT equal! \n", tool.comparisonString);
    }

    [Fact]
    public void ExporterHelpersWork()
    {
        // Spaces, tabs and newlines are all removed.
        Assert.Equal("abc", " a b\tc\n".RemoveWhitespace());
        Assert.True("a b".EqualsAfterRemovingWhitespace(" ab"));
        var d = new Dictionary<string, object> { { "a", 1 }, { "b", "x" } };
        // Every pair, the last one too, ends with a semicolon and a space.
        Assert.Equal("a => 1; b => x; ", d.KeyValueString());
        // Key order doesn't matter but values do, and two nulls do not count as equal.
        Assert.True(d.ContentEquals(new Dictionary<string, object> { { "b", "x" }, { "a", 1 } }));
        Assert.False(d.ContentEquals(new Dictionary<string, object> { { "a", 1 }, { "b", "y" } }));
        Assert.False(((Dictionary<string, object>)null).ContentEquals(null));

        var go = Obj("Go", typeof(MeshRenderer), typeof(UnityEngine.UI.Text));
        // Transform comes first, and names under UnityEngine drop that prefix, so the UI text
        // appears as UI.Text.
        Assert.Equal(new[] { "Transform", "MeshRenderer", "UI.Text" }, go.GetComponentNames());
        var child = Obj("Child", typeof(SkinnedMeshRenderer));
        child.transform.SetParent(go.transform);
        var m = new Material(null);
        go.SetPrimaryMaterial(m);
        // The child's SkinnedMeshRenderer is chosen over the parent's own MeshRenderer, and
        // SetPrimaryMaterial sets the material there.
        Assert.Same(child.GetComponent<SkinnedMeshRenderer>(), go.FindPrimaryRenderer());
        Assert.Same(m, go.FindPrimaryMaterial());
        // Setting null leaves the primary material as it was.
        go.SetPrimaryMaterial(null);
        Assert.Same(m, go.FindPrimaryMaterial());

        var w = new JsonWriter();
        w.WriteObjectStart();
        w.WriteProperty("l", 1L); w.WriteProperty("s", "x"); w.WriteProperty("b", true); w.WriteProperty("d", 1.5);
        w.WriteObjectEnd();
        // The writer emits compact JSON with no spaces.
        Assert.Equal("{\"l\":1,\"s\":\"x\",\"b\":true,\"d\":1.5}", w.ToString());
        // JsonIgnore with no argument covers both directions, JsonIgnoreMember collapses the
        // repeated a, and JsonAlias does not accept the original name by default.
        Assert.Equal(JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing, new JsonIgnore().Usage);
        Assert.Equal(JsonIgnoreWhen.Deserializing, new JsonIgnore(JsonIgnoreWhen.Deserializing).Usage);
        Assert.Equal(2, new JsonIgnoreMember("a", "a", "b").Members.Count);
        Assert.False(new JsonAlias("x").AcceptOriginal);

        var multi = new MultiKeyDictionary<string, int, string>();
        Assert.False(multi.ContainsKey("a", 1));
        // Indexing by the first key alone gives an inner map that can be written at once, with no
        // prior add.
        multi["a"][1] = "x";
        Assert.True(multi.ContainsKey("a", 1));
        Assert.False(multi.ContainsKey("a", 2));

        IntegrationTestEx.PassIfEqual(1, 1);
        Assert.Equal("Passed", IntegrationTest.Result);
        IntegrationTestEx.PassIfEqual(1, 2);
        // A failure records both values in this Expected/Received form.
        Assert.Equal("Failed: Expected: 1\nReceived: 2\n", IntegrationTest.Result);
    }
}
