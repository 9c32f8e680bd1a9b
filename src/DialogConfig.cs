/*
 * Serializable dialog timing values: open and close animation durations and how long text is
 * displayed.
 */
using UnityEngine;

[System.Serializable]
    public class DialogConfig
    {
        public float OpenAnimationDuration = 0.3f;
        public float CloseAnimationDuration = 0.3f;
        public float DisplayTextInSeconds = 2f;

    }
