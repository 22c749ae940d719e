/*
 * Checks the falcon and the bees against a target through their scripts alone, with the player
 * from PowersTests standing by. Flier builds a small CharacterController body carrying the given
 * scripts. Each test then runs the scene in timed steps and reads positions, textures and the
 * messages the target's Heard got.
 */
using UnityEngine;
using Xunit;

/// The companions an item brings: the falcon and the bees, beside the grounded player.
public class CompanionTests
{
	static GameObject Flier(string name, float x, float y, params System.Type[] scripts)
	{
		GameObject go = Scene.Make(name, typeof(CharacterController), typeof(AudioSource));
		foreach (System.Type t in scripts) go.AddComponent(t);
		// Every flier gets the same 0.3 radius and 0.6 height and starts at z = 0.
		go.GetComponent<CharacterController>().radius = 0.3f;
		go.GetComponent<CharacterController>().height = 0.6f;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	[Fact]
	public void TheFalconSettlesByThePlayerAndDivesAtAnEnemyItSees()
	{
		Host.Reset();
		PowersTests.Player(20);
		GameObject falcon = Flier("falcon", -3, 6, typeof(Renderer), typeof(cardinalBehavior), typeof(cardinalAnimator));
		// A single chained assignment sets both canAttack and tameBirds to true.
		falcon.GetComponent<cardinalBehavior>().canAttack = falcon.GetComponent<cardinalBehavior>().tameBirds = true;
		cardinalAnimator anim = falcon.GetComponent<cardinalAnimator>();
		anim.textures = Scene.Textures(5);
		anim.perch = new Texture();
		// The falcon's eyes are a trigger child with a 10-unit radius, carrying aggroTarget with
		// its wolf flag set.
		GameObject eyes = Scene.Child(falcon, "aggro", typeof(SphereCollider), typeof(aggroTarget));
		eyes.GetComponent<SphereCollider>().isTrigger = true;
		eyes.GetComponent<SphereCollider>().radius = 10;
		eyes.GetComponent<aggroTarget>().wolf = true;
		Host.Run(0.5f);
		// Half a second in, the falcon must show one of the first four of its five flight frames.
		Assert.Contains(falcon.GetComponent<Renderer>().material.mainTexture, new[] { anim.textures[0], anim.textures[1], anim.textures[2], anim.textures[3] });
		Host.Run(3.7f);
		// By 4.2 s it must have come down from y = 6 to 0.8 and switched to the perch texture.
		Assert.Equal(0.8f, falcon.transform.position.y, 2);
		Assert.Same(anim.perch, falcon.GetComponent<Renderer>().material.mainTexture);
		// The target is renamed Wolf(Clone) before the next run. Within a second it must have got
		// birdTame, and the falcon must be between x = 3 and x = 6.
		Heard wolf = PowersTests.Target("Enemy", 5);
		wolf.name = "Wolf(Clone)";
		Host.Run(1f);
		Assert.Contains("birdTame", wolf.got);
		Assert.InRange(falcon.transform.position.x, 3f, 6f);
		Scene.NoErrors();
	}

	[Fact]
	public void TheBeesFlyAtAnEnemyAndStingItTillTheyDieAfterTheEleventh()
	{
		Host.Reset();
		PowersTests.Player(20);
		// The swarm starts at x = 0, 1.5 up, with a 10-radius trigger, and the enemy target is
		// made at 8.
		GameObject bees = Flier("bees", 0, 1.5f, typeof(SphereCollider), typeof(friendlyBees));
		bees.GetComponent<SphereCollider>().isTrigger = true;
		bees.GetComponent<SphereCollider>().radius = 10;
		bees.GetComponent<friendlyBees>().beeParticle = Scene.Child(bees, "swarm", typeof(ParticleSystem));
		Heard enemy = PowersTests.Target("Enemy", 8);
		Host.Run(1f);
		// No sting may land in the first second.
		Assert.Empty(enemy.got);
		Host.Run(7f);
		// The eleventh sting starts a one-second death, in which the bee still stings.
		Assert.InRange(enemy.got.FindAll(s => s == "gotHit 1").Count, 11, 13);
		// By 8 s the bees must have destroyed themselves.
		Assert.True(bees == null);
		Scene.NoErrors();
	}
}
