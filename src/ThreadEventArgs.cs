/*
 * Event data for worker events: a text line and an optional province name, which the two-argument
 * constructor leaves null.
 */
using System;

namespace God
{
    public class ThreadEventArgs : EventArgs
    {
        public string Text { get; private set; }
        public string Sheng { get; private set; }//省

        public ThreadEventArgs(object action, string text)
            : this(action, text, null)
        {
        }

        public ThreadEventArgs(object action, string text, string sheng)
        {
            Text = text;
            Sheng = sheng;
        }
    }
}
