using System;

namespace Nerddinner.Contracts.EventArguments
{
    /// <summary>
    /// Event data carrying one argument of any type.
    /// </summary>
    public class CustomEventArgs<T> : EventArgs
    {
        public CustomEventArgs(T argument)
        {
            Argument = argument;
        }

        public T Argument { get; private set; }
    }
}
