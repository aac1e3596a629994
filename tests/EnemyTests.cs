using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class EnemyTests
{
	static DeathEffect Death()
	{
		player.AddComponent<FirstPersonExample>();
		DeathEffect death = player.AddComponent<DeathEffect>();
		death.camera = camera.gameObject;
		death.newcamera = Hidden("newcamera");
		death.target = new GameObject("target").transform;
		death.target.position = new Vector3(0, 5, 0);
		death.joystick = joystick;
		death.deathsound = new AudioClip();
		return death;
	}

	static T Enemy<T>(float x) where T : Component, new()
	{
		T enemy = Thing<T>("enemy", "enemy");
		enemy.gameObject.AddComponent<NavMeshAgent>();
		enemy.gameObject.AddComponent<Animator>();
		enemy.transform.position = new Vector3(x, 0, 0);
		return enemy;
	}

	static GameObject Blood()
	{
		return Add("blood", "blood");
	}

	static int Bled { get { return GameObject.FindGameObjectsWithTag("blood").Length; } }

	[Fact]
	public void EH2RunsAtThePlayerAndKillsOnce()
	{
		EH2 enemy = null;
		DeathEffect death = null;
		Build(() => {
			death = Death();
			enemy = Enemy<EH2>(5);
			enemy.target = enemy.player = player;
			enemy.particleobj = Blood();
		});
		enemy.attack = true;
		Host.Frame();
		Animator animator = enemy.GetComponent<Animator>();
		Assert.True(animator.GetBool("run") && !animator.GetBool("idle"));
		Host.Run(1.5f);
		Assert.True(death.ymer && !enemy.attack && animator.GetBool("idle") && !animator.GetBool("run"));
		Assert.Equal(2, Bled);
	}

	[Fact]
	public void DeathFadesToGameOver()
	{
		DeathEffect death = null;
		Build(() => death = Death());
		camera.transform.LookAt(new Vector3(1, 2, 3));
		death.DeathStart();
		Assert.False(player.GetComponent<FirstPersonExample>().enabled || death.camera.activeSelf || joystick.activeSelf);
		Assert.True(death.newcamera.activeSelf && Near(camera.transform.rotation, death.newcamera.transform.rotation));
		Assert.Equal(camera.transform.position, death.newcamera.transform.position);
		Assert.Equal(death.deathsound, player.audio.lastPlayed);
		Host.LoadScene = Levels;
		Host.Run(0.9f);
		Assert.Equal(ScreenEffect.FadeState.In, Fader.fadeState);
		Assert.True(death.newcamera.transform.position.y > 2);
		Host.Run(0.3f);
		Assert.Equal("GameOver", Level);
		Host.Run(2.1f);
		Assert.Equal("MainMenu", Level);
	}

	// Patrols beyond 5, chases within 5, kills within 1.5; a sound every 5 s.
	void PatrolChaseKill<T>(float patrol) where T : Component, new()
	{
		dynamic enemy = null;
		DeathEffect death = null;
		Build(() => {
			death = Death();
			enemy = Enemy<T>(20);
			enemy.target = player;
			enemy.particleobj = Blood();
			enemy.patrolWayPoints = new[] { Add("wp0").transform, Add("wp1").transform };
			enemy.patrolWayPoints[0].position = new Vector3(20, 0, 0);
			enemy.patrolWayPoints[1].position = new Vector3(20, 0, 10);
			enemy.sounds = new[] { new AudioClip() };
			enemy.enemysound = true;
		});
		Transform body = enemy.transform;
		NavMeshAgent nav = body.GetComponent<NavMeshAgent>();
		Animator animator = body.GetComponent<Animator>();
		Assert.Equal(enemy.sounds[0], body.audio.lastPlayed);
		body.audio.lastPlayed = null;
		Host.Run(4.9f);
		Assert.Null(body.audio.lastPlayed);
		Host.Run(0.2f);
		Assert.NotNull(body.audio.lastPlayed);
		float farthest = 0;
		for (int i = 0; i < 400; i++) {
			Host.Frame();
			farthest = Math.Max(farthest, body.position.z);
		}
		Assert.True(farthest > 9 && body.position.z < 9);
		Assert.True(nav.speed == patrol && animator.GetBool("walk"));
		player.transform.position = body.position + new Vector3(3, 0, 0);
		Host.Frame();
		Assert.True(nav.speed == 2.5f && Vector3.Distance(nav.destination, player.transform.position) == 0);
		player.transform.position = body.position + new Vector3(1.4f, 0, 0);
		Host.Frame();
		Assert.True(death.ymer && enemy.blocked && animator.GetBool("idle"));
		Assert.Equal(2, Bled);
	}

	[Fact]
	public void ZavodAndMineEnemiesPatrolChaseAndKill()
	{
		PatrolChaseKill<EnemyZavod>(1.5f);
		PatrolChaseKill<EnemyMine>(2.5f);
	}

	[Fact]
	public void CornEnemyWalksItsPointsAndBites()
	{
		EnemyCorn corn = null;
		GameObject[] points = new GameObject[2];
		Build(() => {
			player.AddComponent<PlayerHealth>();
			Add("target", "target").transform.position = new Vector3(-20, 0, 0);
			corn = Enemy<EnemyCorn>(0);
			corn.pointpack = new GameObject("pointpack");
			corn.bloodobj = Blood();
			corn.spawnpart = corn.gameObject;
			for (int i = 0; i < 2; i++) {
				points[i] = Add("point", "point");
				points[i].transform.parent = corn.pointpack.transform;
				points[i].transform.position = new Vector3(10 + 2 * i, 0, 0);
			}
		});
		Assert.True(corn.transform.position.x > 9.9f && points[0].activeSelf != points[1].activeSelf);
		Host.Run(3.5f);
		Assert.False(points[0].activeSelf || points[1].activeSelf);
		Host.Run(6.6f);
		Assert.True(points[0].activeSelf || points[1].activeSelf);
		GameObject target = GameObject.FindGameObjectWithTag("target");
		target.transform.position = corn.transform.position - new Vector3(4, 0, 0);
		PlayerHealth health = player.GetComponent<PlayerHealth>();
		corn.gameObject.SendMessage("Damage");
		Assert.Equal(100, health.health);
		Host.Run(3);
		Assert.True(corn.GetComponent<Animator>().GetBool("run") && corn.enemynear && corn.attack);
		Assert.Equal(1.2f, Vector3.Distance(corn.transform.position, target.transform.position), 1);
		corn.gameObject.SendMessage("Damage");
		Assert.Equal(90, health.health);
		Assert.Equal(2, Bled);
	}

	[Fact]
	public void StaminaRunsOutAndComesBack()
	{
		Run run = null;
		RunWorld world = null;
		Build(() => {
			FirstPersonExample fpe = player.AddComponent<FirstPersonExample>();
			fpe.vertical = 1;
			foreach (dynamic stamina in new MonoBehaviour[] { run = player.AddComponent<Run>(), world = Add<RunWorld>("world") }) {
				stamina.controller = stamina.gameObject.AddComponent<CharacterController>();
				stamina.button = Add<Image>("button").gameObject.AddComponent<Button>();
				stamina.runobj = new GameObject("runobj");
			}
			run.dixanie = Hidden("dixanie");
			world.gameObject.AddComponent<FirstPersonExample>().vertical = 1;
		});
		FirstPersonExample walk = player.GetComponent<FirstPersonExample>();
		Host.Run(1);
		Assert.True(walk.speed == 2 && run.energy == 100 && world.GetComponent<FirstPersonExample>().speed == 3);
		run.Runing();
		world.Runing();
		Host.Run(1);
		Assert.True(run.button.image.fillCenter && walk.speed == 4 && world.GetComponent<FirstPersonExample>().speed == 5);
		Assert.Equal(92, run.energy, 0);
		Assert.Equal(100, world.energy);
		Host.Run(10.3f);
		Assert.True(!run.runbool && walk.speed == 2 && !run.button.image.fillCenter);
		Assert.True(run.dixanie.activeSelf && !run.runobj.activeSelf);
		Host.Run(5.5f);
		Assert.True(!run.dixanie.activeSelf && run.runobj.activeSelf && run.energy > 20);
	}

	[Fact]
	public void ScaresSetOffByThePlayer()
	{
		Creak creak = null;
		CrazyMan crazy = null;
		CornWithEnemy field = null;
		OnTrigger ambush = null;
		Animations chair = null;
		LeatherFootsteps steps = null;
		Build(() => {
			player.AddComponent<CharacterController>();
			creak = Thing<Creak>("creak");
			creak.sounds = new[] { new AudioClip() };
			crazy = Add<CrazyMan>("crazyscream");
			crazy.rot = Thing<Animation>("rot").gameObject;
			field = Add<CornWithEnemy>("field");
			ambush = Add<OnTrigger>("ambush");
			ambush.bed1 = new GameObject("bed1");
			ambush.bed2 = new GameObject("bed2");
			ambush.enemy = new GameObject("enemy");
			ambush.door1 = Thing<Door>("door", "door").gameObject;
			ambush.animobj = Thing<Animation>("animobj").gameObject;
			ambush.dooraway = new AudioClip();
			chair = Add<Animations>("chair");
			chair.crazyman = Add<Animator>("crazyman").gameObject;
			steps = Thing<LeatherFootsteps>("leather");
			steps.gameObject.AddComponent<CharacterController>();
			steps.Steps = new[] { new AudioClip() };
		});
		Collider touch = player.collider;
		creak.gameObject.SendMessage("OnTriggerEnter", touch);
		Assert.Equal(creak.sounds[0], creak.audio.lastPlayed);
		crazy.gameObject.SendMessage("OnTriggerEnter", touch);
		Assert.True(crazy.rot.audio.isPlaying && Near(Quaternion.Euler(32, 181.04f, 181.6067f), crazy.rot.transform.localRotation));
		Host.Run(2.1f);
		Assert.True(Near(Quaternion.Euler(42, 181.04f, 181.6067f), crazy.rot.transform.localRotation));
		Collider corn = Thing<Animation>("corn").collider;
		field.gameObject.SendMessage("OnTriggerStay", corn);
		Assert.True(corn.animation.isPlaying);
		field.gameObject.SendMessage("OnTriggerExit", corn);
		Assert.False(corn.animation.isPlaying);
		Assert.False(ambush.bed2.activeSelf || ambush.enemy.activeSelf);
		ambush.gameObject.SendMessage("OnTriggerEnter", touch);
		Assert.True(ambush.bed2.activeSelf && ambush.enemy.activeSelf && !ambush.bed1.activeSelf && !ambush.door1.GetComponent<Door>().enabled);
		Assert.True(ambush.animobj.animation.isPlaying && ambush.door1.audio.lastPlayed == ambush.dooraway);
		ambush.bed1.SetActive(true);
		ambush.gameObject.SendMessage("OnTriggerEnter", touch);
		Assert.True(ambush.bed1.activeSelf);
		Animator crazyman = chair.crazyman.GetComponent<Animator>();
		Assert.True(crazyman.GetBool("kreslo") && crazyman.lastPlayed == "two");
		Assert.Equal(1.5f + 0.2f * Time.time, steps.transform.position.z, 1);
		Assert.Equal(steps.Steps[0], steps.audio.lastPlayed);
	}
}
