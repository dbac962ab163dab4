/*
 * Extends Queue with Enqueue, Dequeue and WorkAvailable versions that share one lock. Dequeue
 * returns a default value on an empty queue instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Pelrovio.Lib.SeldeMex
{
    internal class PayloadQueue<T> : Queue<T>
    {
        private readonly Object _syncLock = new Object();

        /// <summary>
        /// These methods hide the base ones rather than override them, so calls through a
        /// Queue&lt;T&gt; reference skip the lock.
        /// </summary>
        public void Enqueue(T p)
        {
            lock (_syncLock)
            {
                base.Enqueue(p);
            }
        }

        public T Dequeue()
        {
            lock (_syncLock)
            {
                if (this.Count > 0)
                {
                    return base.Dequeue();
                }
            }
            // The empty case gives null for reference types and zero for value types; for int,
            // that is the same as a dequeued 0.
            return default(T);
        }

        public Boolean WorkAvailable()
        {
            lock (_syncLock)
            {
                return this.Count > 0;
            }
        }
    }
}
