/*
 * Checks the scripts for looks and sound, driven through the host: obstacles spin, the light and
 * background colours change over time, the tube's materials get distinct textures, text size
 * follows the screen height, and music moves from song to song and stops with the sound mode. Some
 * tests add a builder to Player.SceneBuilder so that a script's field is set after Scenes.Build
 * fills the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LooksAndSoundTests
{
	[Fact]
	public void V1_ObstaclesSpin()
	{
		Game.Start();
		Game.Play("playLevel1");
		Game.Do("run 2");
		// The first obstacle placed on the track, below height 100, is the one watched.
		Transform die = Player.Objects.First(g => g.GetComponent<Die>() && g.transform.position.y < 100).transform;
		Quaternion before = die.rotation;
		Game.Do("run 0.2");
		Assert.NotEqual(before, die.rotation);
	}

	[Fact]
	public void V2_ImageAndLightColoursDrift()
	{
		Game.Start();
		Game.Play("playLevel1");
		Color light = Game.Get<Light>("Light").color;
		Assert.NotEqual(Color.white, light);
		Game.Do("run 1");
		Assert.NotEqual(light, Game.Get<Light>("Light").color);
		// With Once set, the colouring script removes itself after it has coloured the background
		// once.
		Player.SceneBuilder += name => GameObject.Find("BackGround").GetComponent<ImageColorize>().Once = true;
		Player.Load("Menu");
		Game.Do("run 0.5");
		Assert.Null(Game.Get<ImageColorize>("BackGround"));
		Assert.NotEqual(Color.white, Game.Get<Image>("BackGround").color);
	}

	[Fact]
	public void V3_LevelMaterialsGetTexturesAndTheSourceIsRemoved()
	{
		Game.Start();
		// With randomize set, the three tube materials get three different Texture images, and the
		// source object is removed.
		Player.SceneBuilder += name => GameObject.Find("TextureToMaterial").GetComponent<ImageToMat>().randomize = true;
		Game.Play("playLevel1");
		Material[] tube = Game.Get<MeshRenderer>("Tube").materials;
		Assert.All(tube, m => Assert.StartsWith("Texture", m.mainTexture.name));
		Assert.Equal(3, tube.Select(m => m.mainTexture).Distinct().Count());
		Assert.Null(GameObject.Find("TextureToMaterial"));
	}

	[Fact]
	public void V4_FontSizeFollowsTheScreenAndRemovesItself()
	{
		Game.Start();
		Assert.Equal(Screen.height / 20, Game.Get<Text>("StageName").fontSize);
		Assert.Null(Game.Get<FontSize>("StageName"));
	}

	[Fact]
	public void A1_MusicPausesWithTheSoundModeAndSongsFollowEachOther()
	{
		Game.Start();
		AudioSource music = Game.Get<Audio>("AllAudio").music;
		string first = music.clip.name;
		// Running 0.1 seconds past the first clip's length brings on another song.
		Game.Do("run " + (music.clip.length + 0.1f));
		Assert.NotEqual(first, music.clip.name);
		Assert.True(music.isPlaying);
		Game.Do("click Sound");
		Assert.False(music.isPlaying);
		Assert.False(Static.isPlayingSound);
		// Two more presses of Sound bring the music back, and the pickF effect has played along
		// the way.
		Game.Do("click Sound", "click Sound");
		Assert.True(music.isPlaying);
		Assert.Contains("effect pickF", Player.Events);
		Game.Play("playLevel1");
		Game.Do("hit ScoreCheck", "hit ScoreCheckNew");
		Assert.Equal(new[] { "effect pickF", "effect scoreAdds" }, Player.Events.Skip(Player.Events.Count - 2));
	}
}
