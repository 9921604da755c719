/*
 * Lays out a song as an ordered list of segments, each with two version numbers and a beat length.
 * Init must run before startBeat is read, because that field is not serialized and is only filled
 * in there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InteractiveSong : ScriptableObject
{
    public float tempo = 120;
    public AudioClip audioClip;

    public List<Segment> segments = new List<Segment>();

    public void Init()
    {
        int beatsSoFar = 0;
        foreach (Segment segment in this.segments)
        {
            segment.startBeat = beatsSoFar;
            // Each segment advances the running start by twice its beatLength, so two segments of
            // 32 start at beats 0 and 64.
            beatsSoFar += segment.beatLength * 2;
        }
    }

    [Serializable]
    public class Segment
    {
        public int versionA;
        public int versionB;

        [NonSerialized]
        public bool useVersionB;

        public int beatLength = 32; 
        public int fadeLength = 16; 

        [NonSerialized]
        public int startBeat;
    }
}
