/*
 * Small static helpers: sprite loading from a path that still has its extension, one audio source
 * made on first use and reused, a dialog scale derived from the screen ratio, and a setter for a
 * transform's local y alone.
 */
using System;
using UnityEngine;

public static class SpriteManager
{
    // _path is under Resources, with its extension.
    public static Sprite Load(string _path)
    {
        return Resources.Load<Sprite>(System.IO.Path.ChangeExtension(_path, null));
    }
}

public static class AudioManager
{
    private static AudioSource source;

    public static void PlaySound(int _id, bool _loop)
    {
        if (source == null)
        {
            source = new GameObject("Audio").AddComponent<AudioSource>();
        }
        source.clip = Resources.Load<AudioClip>("Sounds/" + _id);
        source.loop = _loop;
        source.Play();
    }
}

public static class ScreenHelper
{
    // The dialog boards are made for 9:16 and shrink on a narrower screen.
    public static Vector3 size
    {
        get
        {
            // At 1080 by 1920, 17280 / 17280 gives 1. At 720 by 1600, 11520 / 14400 gives 0.8. A
            // wider screen is capped at 1.
            float _s = Math.Min(1f, Screen.width * 16f / (Screen.height * 9f));
            return new Vector3(_s, _s, 1f);
        }
    }
}

public static class DateSetting
{
    public static void SetLocalPositionY(Transform _tran, float _y)
    {
        _tran.localPosition = new Vector3(_tran.localPosition.x, _y, _tran.localPosition.z);
    }
}
