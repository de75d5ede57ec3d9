// Stands in for the maker's Floware library (not available); written from its callers.
using System;
using System.Threading;
using System.Windows.Forms;
using Floware.LINQ;

namespace Floware.Utils
{
    public class AssertException : Exception
    {
        public AssertException(string message) : base(message) { }
    }

    /// <summary>Checks that throw AssertException with the formatted message when they fail.</summary>
    public static class Assert
    {
        public static void IsTrue(bool cond, string fmt, params object[] args)
        {
            if (!cond) throw new AssertException(fmt.FwFormat(args));
        }

        public static void IsFalse(bool cond, string fmt, params object[] args)
        {
            IsTrue(!cond, fmt, args);
        }

        public static void NotNull(object obj, string fmt, params object[] args)
        {
            IsTrue(obj != null, fmt, args);
        }
    }

    public static class FwAssert
    {
        public static void assertNotNull(object obj, string message)
        {
            Assert.NotNull(obj, message);
        }
    }

    public static class EnumUtils
    {
        public static T Chg<T>(int value)
        {
            return (T)Enum.ToObject(typeof(T), value);
        }
    }

    /// <summary>Runs code on the UI thread (the first open form), and waits for it; directly when already there or no form is open.</summary>
    public static class DlgUtils
    {
        public static void Invoke(Action act)
        {
            var form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (form != null && form.InvokeRequired) form.Invoke(act);
            else act();
        }

        public static void Invoke<T>(Action<T> act, T a)
        {
            Invoke(() => act(a));
        }

        public static void Invoke<T1, T2>(Action<T1, T2> act, T1 a, T2 b)
        {
            Invoke(() => act(a, b));
        }
    }

    public static class ThreadUtils
    {
        /// <summary>Starts act(a) on a new background thread.</summary>
        public static void Invoke<T>(Action<T> act, T a)
        {
            Start(() => act(a), act.Method.Name);
        }

        /// <summary>Starts act on a new background thread.</summary>
        public static void InvokeEx(Action act)
        {
            Start(act, act.Method.Name);
        }

        /// <summary>Runs act(a, b) later on the UI thread (the first open form); at once when no form is open.</summary>
        public static void InvokeEx<T1, T2>(Action<T1, T2> act, T1 a, T2 b)
        {
            var form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (form != null) form.BeginInvoke(act, a, b);
            else act(a, b);
        }

        static void Start(Action act, string name)
        {
            new Thread(() => act()) { IsBackground = true, Name = name }.Start();
        }
    }
}
