/*
 * Declares a context exposing IsSynchronized, Invoke and BeginInvoke for actions.
 */
using System;

namespace PelriBex.Applications.Interfaces
{
    public interface IContext
    {
        bool IsSynchronized { get; }
        void Invoke(Action action);
        void BeginInvoke(Action action);
    }
}
