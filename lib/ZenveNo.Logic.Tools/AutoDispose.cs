using System;
using System.Collections.Generic;

namespace ZenveNo.Logic.Tools
{
    /// <summary>
    /// Keeps objects that must be disposed when the program ends. Objects disposed earlier take
    /// themselves out with Remove; Cleanup (called at the end of Main) disposes the rest in the
    /// order they were added, so an owner registered before its parts still has them when it closes.
    /// </summary>
    public static class AutoDispose
    {
        private static readonly object syncRoot = new object();
        private static readonly SortedDictionary<int, IDisposable> objects = new SortedDictionary<int, IDisposable>();
        private static int nextId = 1;

        /// <summary>
        /// Registers the object; the id returned takes it out again (Remove).
        /// </summary>
        public static int Add(IDisposable disposable)
        {
            lock (syncRoot)
            {
                int id = nextId++;
                objects.Add(id, disposable);
                return id;
            }
        }

        /// <summary>
        /// Takes the object registered under the id out, without disposing it.
        /// </summary>
        public static void Remove(int id)
        {
            lock (syncRoot)
            {
                objects.Remove(id);
            }
        }

        /// <summary>
        /// Disposes every object still registered, the first added first.
        /// </summary>
        public static void Cleanup()
        {
            List<IDisposable> remaining;
            lock (syncRoot)
            {
                remaining = new List<IDisposable>(objects.Values);
                objects.Clear();
            }

            foreach (IDisposable disposable in remaining)
            {
                disposable.Dispose();
            }
        }
    }
}
