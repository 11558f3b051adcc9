/*
 * Checks that SingletonMonoBehaviour keeps the first live instance: after Player.Frame runs, a
 * second SingletonProbe added on another GameObject has its component destroyed while that
 * GameObject survives, leaving one probe. Parallel test runs are turned off because the tests
 * drive shared static state such as Player and SingletonProbe.Instance.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class SingletonProbe : SingletonMonoBehaviour<SingletonProbe> { }

    public class EngineTests
    {
        [Fact]
        public void SingletonKeepsTheLiveInstanceAndDestroysASecondCopy()
        {
            Player.Reset();
            var first = new GameObject("first").AddComponent<SingletonProbe>();
            Player.Frame();
            Assert.Same(first, SingletonProbe.Instance);

            var secondObject = new GameObject("second");
            secondObject.AddComponent<SingletonProbe>();
            Player.Frame();

            Assert.Same(first, SingletonProbe.Instance);
            Assert.Null(secondObject.GetComponent<SingletonProbe>());
            Assert.True(secondObject != null);
            Assert.Single(Object.FindObjectsOfType<SingletonProbe>());
        }
    }
}
