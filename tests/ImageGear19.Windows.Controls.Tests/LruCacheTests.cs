/*
 * Checks LruCache, which keeps the summed size of its entries within the capacity given to its
 * constructor. Adding an entry evicts the least recently used entries until the new size fits,
 * GetValue makes the entry it reads the most recently used, and Remove gives back its size. One
 * test adds from four threads at once and checks that exactly capacity entries remain.
 */
using System.Linq;
using System.Threading.Tasks;
using PageBindings;
using Xunit;

namespace ImageGear19.Windows.Controls.Tests
{
    public class LruCacheTests
    {
        [Fact]
        public void AddEvictsOldestEntriesUntilNewSizeFits()
        {
            var cache = new LruCache<string, int>(10);
            cache.Add("a", 1, 4);
            cache.Add("b", 2, 4);
            cache.Add("c", 3, 2);

            // Sizes 4+4+2 fill all 10. Fitting 7 evicts "a" (6 used), then "b" (2 used), and "c"
            // at 2 plus "d" at 7 then totals 9.
            cache.Add("d", 4, 7);

            Assert.False(cache.Contains("a"));
            Assert.False(cache.Contains("b"));
            Assert.True(cache.Contains("c"));
            Assert.True(cache.Contains("d"));
        }

        [Fact]
        public void ReadEntryIsEvictedLast()
        {
            var cache = new LruCache<string, int>(10);
            cache.Add("a", 1, 5);
            cache.Add("b", 2, 5);
            cache.GetValue("a");

            cache.Add("c", 3, 5);

            Assert.True(cache.Contains("a"));
            Assert.False(cache.Contains("b"));
            Assert.True(cache.Contains("c"));
        }

        [Fact]
        public void RemoveFreesItsSize()
        {
            var cache = new LruCache<string, int>(10);
            cache.Add("a", 1, 5);
            cache.Add("b", 2, 5);
            cache.Remove("b");

            cache.Add("c", 3, 5);

            Assert.False(cache.Contains("b"));
            Assert.True(cache.Contains("a"));
            Assert.True(cache.Contains("c"));
        }

        [Fact]
        public void AddsFromSeveralThreadsKeepTheSizeWithinCapacity()
        {
            var cache = new LruCache<int, int>(1000);
            // Four threads of their own (long running tasks are never run inline by the wait).
            Task.WaitAll(Enumerable.Range(0, 4).Select(t => Task.Factory.StartNew(() =>
            {
                // Each thread takes every fourth key starting from its own index, so all 40000
                // keys are added once each with size 1, and exactly 1000 should remain if the
                // sizes are tracked correctly across threads.
                for (int i = t; i < 40000; i += 4)
                    cache.Add(i, i, 1);
            }, TaskCreationOptions.LongRunning)).ToArray());

            Assert.Equal(1000, Enumerable.Range(0, 40000).Count(cache.Contains));
        }

        [Fact]
        public void GetValueReturnsTheAddedValue()
        {
            var cache = new LruCache<int, string>(100);
            cache.Add(7, "seven", 1);

            Assert.True(cache.Contains(7));
            Assert.False(cache.Contains(8));
            Assert.Equal("seven", cache.GetValue(7));
        }
    }
}
