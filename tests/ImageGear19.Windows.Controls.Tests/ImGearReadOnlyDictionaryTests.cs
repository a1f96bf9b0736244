/*
 * Checks ImGearReadOnlyDictionary, a view over a Dictionary handed to its constructor. Every
 * public IDictionary write throws InvalidOperationException and leaves the backing dictionary as
 * it was. LockedAdd, LockedSetItem and LockedRemove do change the backing dictionary, and the
 * view's lookups see those changes. The last test reads through the indexer while another thread
 * runs locked writes, to show that a read never throws or returns a wrong value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ImageGear.Core;
using Xunit;

namespace ImageGear19.Windows.Controls.Tests
{
    public class ImGearReadOnlyDictionaryTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets a fresh
        /// backing dictionary, and tests read it directly to see whether a write reached it.
        /// </summary>
        private readonly Dictionary<string, int> backing = new Dictionary<string, int> { { "one", 1 } };

        private ImGearReadOnlyDictionary<string, int> Create()
        {
            return new ImGearReadOnlyDictionary<string, int>(backing);
        }

        [Fact]
        public void PublicWritesThrow()
        {
            var dict = Create();

            Assert.Throws<InvalidOperationException>(() => dict.Add("two", 2));
            Assert.Throws<InvalidOperationException>(() => dict.Add(new KeyValuePair<string, int>("two", 2)));
            Assert.Throws<InvalidOperationException>(() => dict.Clear());
            Assert.Throws<InvalidOperationException>(() => dict.Remove("one"));
            Assert.Throws<InvalidOperationException>(() => dict.Remove(new KeyValuePair<string, int>("one", 1)));
            Assert.Throws<InvalidOperationException>(() => dict["one"] = 5);
            // The backing dictionary still holds only "one" with value 1, so no write got through
            // before throwing.
            Assert.Equal(1, backing["one"]);
            Assert.Single(backing);
        }

        [Fact]
        public void LockedAddIsSeenByLookups()
        {
            var dict = Create();
            dict.LockedAdd("two", 2);

            Assert.True(backing.ContainsKey("two"));
            Assert.True(dict.ContainsKey("two"));
            Assert.True(dict.TryGetValue("two", out int value));
            Assert.Equal(2, value);
            Assert.Equal(2, dict["two"]);
            Assert.Equal(2, dict.Count);
        }

        [Fact]
        public void LockedSetItemReplacesTheValue()
        {
            var dict = Create();
            dict.LockedSetItem("one", 10);

            Assert.Equal(10, backing["one"]);
            Assert.Equal(10, dict["one"]);
        }

        [Fact]
        public void LockedRemoveRemovesTheKey()
        {
            var dict = Create();
            dict.LockedRemove("one");

            Assert.False(backing.ContainsKey("one"));
            Assert.False(dict.ContainsKey("one"));
            Assert.False(dict.TryGetValue("one", out _));
            // Assert.Empty enumerates the view, so this also checks that enumeration reflects the
            // removal.
            Assert.Empty(dict);
        }

        [Fact]
        public void IndexerReadsWhileLockedWritesRun()
        {
            var dict = Create();
            int misses = 0;
            // A thread of its own (a long running task is never run inline).
            Task writer = Task.Factory.StartNew(() =>
            {
                // Each of the 3000 rounds makes 500 adds and then 500 removes, so the backing
                // dictionary grows and shrinks over and over and the reader has many chances to
                // land mid-write. The writer never touches "one".
                for (int round = 0; round < 3000; round++)
                {
                    for (int i = 0; i < 500; i++)
                        dict.LockedAdd("k" + i, i);
                    for (int i = 0; i < 500; i++)
                        dict.LockedRemove("k" + i);
                }
            }, TaskCreationOptions.LongRunning);

            while (!writer.IsCompleted)
            {
                try
                {
                    if (dict["one"] != 1)
                        misses++;
                }
                catch (Exception)
                {
                    misses++;
                }
            }
            // Wait rethrows any exception from the writer wrapped in an AggregateException, so a
            // failing locked write also fails the test.
            writer.Wait();

            Assert.Equal(0, misses);
        }
    }
}
