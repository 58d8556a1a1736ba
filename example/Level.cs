using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level as a scene would hold it, with the Inspector's values on the public fields: a floor
/// with a wall at its left end and a ledge at its right, the player, the HUD and a slime.
/// </summary>
public class Level
{
    /// <summary>
    /// The layer of the floor and the wall, which the player and the slime sense as ground.
    /// </summary>
    const int Ground = 8;

    /// <summary>
    /// The buttons that each typed word holds; wait holds none.
    /// </summary>
    static readonly Dictionary<string, string> Buttons = new()
    {
        ["left"] = "left", ["right"] = "right", ["jump"] = "Jump", ["fire"] = "Fire1", ["wait"] = null,
    };

    public readonly GameObject player, slime;
    public readonly PlayerController controller;
    public readonly VitalsManager vitals;

    public Level()
    {
        Engine.Reset();
        Box("Floor", 0, -0.5f, 20, 1).layer = Ground;
        Box("Wall", -10.5f, 2.5f, 1, 6).layer = Ground;

        player = Box("Player", -6, 0.5f, 1, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>();
        controller = player.AddComponent<PlayerController>();
        controller.thrust = 15;
        controller.moveSpeed = 5;
        controller.jumpHeight = 8;
        controller.startJumpTimer = 0.3f;
        controller.startJetpackTimer = 2;
        controller.startRechargeTimer = 0.5f;
        controller.whatIsGround = 1 << Ground;
        controller.groundCheckOne = Child(player, -0.45f, -0.5f);
        controller.groundCheckTwo = Child(player, 0.45f, -0.55f);
        controller.firePoint = Child(player, 0.7f, 0);
        controller.jumpSounds = new AudioClip { name = "jump" };
        controller.lazerSounds = new AudioClip { name = "laser" };
        // The prefab stays out of the scene: only its copies fly.
        controller.projectile = new GameObject("Projectile", false);
        controller.projectile.AddComponent<Rigidbody2D>().gravityScale = 0;
        var shot = controller.projectile.AddComponent<BoxCollider2D>();
        shot.size = new Vector2(0.2f, 0.2f);
        shot.isTrigger = true;
        var projectile = controller.projectile.AddComponent<ProjectileController>();
        projectile.speed = 15;
        projectile.damage = 1;

        vitals = new GameObject("HUD").AddComponent<VitalsManager>();
        vitals.playerMaxHealth = 100;
        vitals.healthBar = new GameObject("HealthBar").AddComponent<Slider>();
        vitals.fuelBar = new GameObject("FuelBar").AddComponent<Slider>();

        slime = Box("Slime", 2, 0.5f, 1, 1);
        slime.tag = "Enemy";
        slime.AddComponent<Rigidbody2D>();
        var patrol = slime.AddComponent<EnemySlime>();
        patrol.speed = 2;
        patrol.whatIsGround = 1 << Ground;
        patrol.wallSense = Child(slime, 0.6f, 0);
        patrol.groundSense = Child(slime, 0.6f, -0.6f);
        slime.AddComponent<EnemyVitals>().maxHealth = 3;
        // The scene's first frame runs every Start.
        Engine.Frame();
    }

    static GameObject Box(string name, float x, float y, float width, float height)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static Transform Child(GameObject owner, float x, float y)
    {
        var child = new GameObject(owner.name + "Point").transform;
        child.parent = owner.transform;
        child.localPosition = new Vector3(x, y);
        return child;
    }

    /// <summary>
    /// Holds the buttons of WORDS for FRAMES frames, or calls one of VitalsManager's updates and
    /// runs a frame to show it; returns the state, or what is wrong with the line.
    /// </summary>
    public string Command(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return State();
        }
        var updates = new Dictionary<string, Action<float>>
        {
            ["health"] = n => vitals.UpdateHealth((int)n), ["fuel"] = vitals.UpdateFuel,
            ["maxhealth"] = n => vitals.UpdateMaxhealth((int)n), ["maxfuel"] = vitals.UpdateMaxFuel,
        };
        int frames = 1;
        var words = parts[0].Split('+');
        var unknown = parts.Skip(2).Concat(words.Where(w => !Buttons.ContainsKey(w))).FirstOrDefault();
        if (updates.ContainsKey(parts[0]) && parts.Length == 2 && float.TryParse(parts[1], out var n))
        {
            updates[parts[0]](n);
        }
        else if (unknown != null || parts.Length > 1 && !int.TryParse(parts[1], out frames))
        {
            return "unknown word: " + (unknown ?? parts[1]);
        }
        else
        {
            Input.Press(words.Select(w => Buttons[w]).Where(b => b != null).ToArray());
        }
        for (var i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        Input.Press();
        return State();
    }

    /// <summary>
    /// What a player would see: where the player is and faces, the two bars, the slime, the shots.
    /// </summary>
    public string State()
    {
        var shots = UnityEngine.Object.FindObjectsOfType<ProjectileController>().Length;
        return $"player {(Vector2)player.transform.position} facing {(player.transform.right.x > 0 ? "right" : "left")}"
            + $" | health {vitals.healthBar.value:0.##}/{vitals.healthBar.maxValue:0.##}"
            + $" | fuel {vitals.fuelBar.value:0.00}/{vitals.fuelBar.maxValue:0.00}"
            + $" | slime {(slime ? ((Vector2)slime.transform.position).ToString() : "gone")} | projectiles {shots}";
    }
}
