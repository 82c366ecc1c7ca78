/*
 * Stores one audio record per scene name as an asset: music, ambience and the two mixer snapshots.
 * SaveSceneAudiosData copies the values from a SceneAudio component found in the loaded scenes
 * into the record for the given name. It creates that record when none exists, so saving the same
 * name again overwrites it rather than adding a second entry. GetSceneAudioInfo looks a record up
 * by name.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

namespace CrossingSouls.Audio
{
  [CreateAssetMenu(menuName = "SceneAudiosData")]
  public class SceneAudiosData : ScriptableObject
  {
    [SerializeField] private List<SceneAudioInfo> _audioInfos = new List<SceneAudioInfo>();

    /// <summary>
    /// Returns the first record whose name matches exactly (case-sensitive), or null when no record
    /// matches.
    /// </summary>
    public SceneAudioInfo GetSceneAudioInfo(string sceneName)
    {
      return _audioInfos.Find(x => x.SceneName == sceneName);
    }

    /// <summary>
    /// Does nothing when no SceneAudio is found. If several are present, FindObjectOfType picks one
    /// of them and only that one's values are saved.
    /// </summary>
    public void SaveSceneAudiosData(string sceneName)
    {
      SceneAudio sceneAudio = FindObjectOfType<SceneAudio>();
      if (sceneAudio != null)
      {
        SceneAudioInfo info = _audioInfos.Find(x => x.SceneName == sceneName);

        if (info == null)
        {
          info = new SceneAudioInfo(sceneName, sceneAudio);
          _audioInfos.Add(info);
        }
        else
        {
          info.Update(sceneAudio);
        }
      }
    }
  }

  [System.Serializable]
  public class SceneAudioInfo
  {
    [SerializeField] private string _sceneName = default;
    [SerializeField] private AudioClip _music = default;
    [SerializeField] private AudioClip _ambience = default;
    [SerializeField] private AudioMixerSnapshot _snapshotBackground = default;
    [SerializeField] private AudioMixerSnapshot _snapshotSFX = default;

    /// <summary>
    /// Creates a record that has only a name, with every audio reference empty.
    /// </summary>
    public SceneAudioInfo(string sceneName)
    {
      _sceneName = sceneName;
      _music = null;
      _ambience = null;
      _snapshotBackground = null;
      _snapshotSFX = null;
    }

    public SceneAudioInfo(string sceneName, SceneAudio sceneAudio)
    {
      _sceneName = sceneName;
      _music = sceneAudio.music;
      _ambience = sceneAudio.ambience;
      _snapshotBackground = sceneAudio.snapshotBackground;
      _snapshotSFX = sceneAudio.snapshotSFX;
    }

    public string SceneName => _sceneName;

    public AudioClip Music => _music;

    public AudioClip Ambience => _ambience;

    public AudioMixerSnapshot SnapshotBackground => _snapshotBackground;

    public AudioMixerSnapshot SnapshotSFX => _snapshotSFX;

    /// <summary>
    /// Overwrites all four audio references but keeps the scene name, so the record stays matched
    /// to its scene.
    /// </summary>
    public void Update(SceneAudio sceneAudio)
    {
      _music = sceneAudio.music;
      _ambience = sceneAudio.ambience;
      _snapshotBackground = sceneAudio.snapshotBackground;
      _snapshotSFX = sceneAudio.snapshotSFX;
    }
  }
}
