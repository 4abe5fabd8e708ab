/*
 * Holds the sound button's state as a SoundMode plus three flags, and shows a sprite for each
 * mode. Set turns the saved flags into a mode, then rewrites the flags and sprite from that mode,
 * so the values read back always match one of the four modes. Change steps to the next mode and
 * wraps around.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class SoundButtonView : ButtonView
{
    [SerializeField] Image image;
    [SerializeField] Sprite offSprite;
    [SerializeField] Sprite bothOnSprite;
    [SerializeField] Sprite musicOnSprite;
    [SerializeField] Sprite sfxOnSprite;

    public SoundMode mMode;
    private bool mSfx;
    private bool mMusic;
    private bool mBoth;

    /// <summary>
    /// mBoth is ignored here, and only sfx and music choose the mode; for example, sfx true with
    /// music false gives Sfx.
    /// </summary>
    private void BoolsToMode()
    {
        if (mSfx && mMusic)
        {
            mMode = SoundMode.Both;
        }
        else if (mSfx && !mMusic)
        {
            mMode = SoundMode.Sfx;
        }
        else if (!mSfx && mMusic)
        {
            mMode = SoundMode.Music;
        }
        else if (!mSfx && !mMusic)
        {
            mMode = SoundMode.None;
        }
    }

    private void ModeToBoolsAndSprite()
    {
        // Every case sets mBoth to true, so both reads true after any Set or Change.
        switch (mMode)
        {
            case SoundMode.Both:
                mSfx = true;
                mMusic = true;
                mBoth = true;
                image.sprite = bothOnSprite;
                break;
            case SoundMode.Sfx:
                mSfx = true;
                mMusic = false;
                mBoth = true;
                image.sprite = sfxOnSprite;
                break;
            case SoundMode.Music:
                mSfx = false;
                mMusic = true;
                mBoth = true;
                image.sprite = musicOnSprite;
                break;
            case SoundMode.None:
                mSfx = false;
                mMusic = false;
                mBoth = true;
                image.sprite = offSprite;
                break;
        }
    }

    public void Set(bool sfx, bool music, bool both)
    {
        mSfx = sfx;
        mMusic = music;
        mBoth = both;

        BoolsToMode();
        ModeToBoolsAndSprite();
    }


    public bool sfx { get { return mSfx; } }

    public bool music { get { return mMusic; } }

    public bool both { get { return mBoth; } }

    public void Change()
    {
        // Incrementing follows the enum's declared order, and once the value reaches the number of
        // declared names it restarts at Both.
        ++mMode;
        if (mMode >= (SoundMode)Enum.GetNames(typeof(SoundMode)).Length)
        {
            mMode = SoundMode.Both;
        }

        ModeToBoolsAndSprite();
    }

    
}
