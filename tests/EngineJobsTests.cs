// Jobs that need only the engine: effect clean-up and the resident objects across a scene load.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EngineJobsTests : SceneTest
{
	[Fact]
	public void EffectsAreDestroyedOnceTheirTimeHasRun()
	{
		// The effect's timer is 0.5 s, so it is still there after 0.4 s and gone after 0.6 s in
		// all.
		GameObject effect = Object("HitEffect");
		Add<ParticleSystem>(effect);
		Add<DestroyEffectTimer>(effect, new { mTimer = 0.5f });
		GameObject parent = Object("SplashRoot");
		GameObject child = Object("Splash", parent);
		Add<ParticleSystem>(child);
		// The timer sits on the child but removes the parent at 1 s, so SplashRoot lives at 0.6 s
		// and is gone with its child at 1.1 s.
		Add<DestroyEffectParentTimer>(child, new { mTimer = 1f });
		GameObject bubbles = Object("BubbleRoot");
		// A 0.5 s non-looping particle system whose alive check removes BubbleRoot once its
		// particles stop, between 0.4 s and 0.6 s.
		Add<ParticleSystem>(Object("Bubble", bubbles), new { m_Duration = 0.5f, m_Loop = false }).gameObject.AddComponent<DestroyAliveCheckEffectParent>();
		effect.SetActive(true);
		parent.SetActive(true);
		bubbles.SetActive(true);

		StandInEngine.RunSeconds(0.4f);
		Assert.True(effect);
		Assert.True(parent);
		Assert.True(bubbles);	// its particles still play

		StandInEngine.RunSeconds(0.2f);
		Assert.False(effect);
		Assert.True(parent);
		Assert.False(bubbles);

		StandInEngine.RunSeconds(0.5f);
		Assert.False(parent);
		Assert.False(child);
	}

	[Fact]
	public void ParticleEffectGoesWhenItsParticlesAreGone()
	{
		GameObject effect = Object("Ripple");
		ParticleSystem particles = Add<ParticleSystem>(effect);
		// Three live particles keep the effect through five frames; it goes on the first frame
		// after the count falls to zero.
		particles.particleCount = 3;
		Add<destroyEffect>(effect);
		effect.SetActive(true);

		StandInEngine.Frames(5);
		Assert.True(effect);

		particles.particleCount = 0;
		StandInEngine.Frame();
		Assert.False(effect);
	}

	[Fact]
	public void ResidentSystemSurvivesASceneLoadAndASecondOneRemovesItself()
	{
		GameObject first = Object("ResidentSystem");
		ResidentSystem resident = Add<ResidentSystem>(first);
		first.SetActive(true);
		GameObject second = null;
		// Each load builds a second ResidentSystem object in the new scene.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			second = Object("ResidentSystem");
			Add<ResidentSystem>(second);
			second.SetActive(true);
		};
		GameObject titleOnly = Object("TitleGUI");
		titleOnly.SetActive(true);

		SceneManager.LoadScene("MainMenu");
		StandInEngine.Frame();
		StandInEngine.Frame();

		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.True(first);
		// TitleGUI has no ResidentSystem, so it goes with the old scene.
		Assert.False(titleOnly);
		// NotNull shows the handler ran; False shows the engine destroyed that copy, so the first
		// stays the singleton instance.
		Assert.NotNull(second);
		Assert.False(second);
		Assert.Same(resident, Singleton<ResidentSystem>.Instance);
	}
}
