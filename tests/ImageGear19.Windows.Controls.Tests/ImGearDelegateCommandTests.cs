/*
 * Checks ImGearDelegateCommand against its action, its optional predicate and an optional command
 * manager. Execute passes its argument to the action, and CanExecute asks the predicate or answers
 * true when there is none. CanExecuteChanged subscriptions are handed through to the manager's
 * RequerySuggested event, and TestCommandManager lets a test fire that event on demand.
 */
using System;
using ImageGear.Windows.Controls;
using Xunit;

namespace ImageGear19.Windows.Controls.Tests
{
    public class ImGearDelegateCommandTests
    {
        /// <summary>
        /// Raise fires RequerySuggested synchronously, so a test can count handler calls right
        /// after it. With no subscribers it does nothing.
        /// </summary>
        private sealed class TestCommandManager : IImGearCommandManager
        {
            public event EventHandler RequerySuggested;

            public void Raise()
            {
                RequerySuggested?.Invoke(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void ExecuteCallsTheActionWithTheParameter()
        {
            object received = null;
            var command = new ImGearDelegateCommand(p => received = p, null);

            command.Execute("param");

            Assert.Equal("param", received);
        }

        [Fact]
        public void CanExecuteIsTrueWithoutPredicate()
        {
            var command = new ImGearDelegateCommand(p => { }, null);

            Assert.True(command.CanExecute(null));
        }

        [Fact]
        public void CanExecuteFollowsThePredicateWithTheParameter()
        {
            var command = new ImGearDelegateCommand(p => { }, p => (int)p > 0);

            Assert.True(command.CanExecute(1));
            Assert.False(command.CanExecute(0));
        }

        [Fact]
        public void CanExecuteChangedFollowsRequerySuggestedUntilRemoved()
        {
            var manager = new TestCommandManager();
            var command = new ImGearDelegateCommand(p => { }, null, manager);
            int raised = 0;
            EventHandler handler = (s, e) => raised++;

            command.CanExecuteChanged += handler;
            manager.Raise();
            command.CanExecuteChanged -= handler;
            manager.Raise();

            // Only the first Raise counts, so removing the handler from CanExecuteChanged must
            // also detach it from the manager, or the count would be 2.
            Assert.Equal(1, raised);
        }

        [Fact]
        public void CanExecuteChangedWithoutCommandManagerDoesNothing()
        {
            // With no manager, adding and removing handlers must not throw, and the test passes
            // just by finishing.
            var command = new ImGearDelegateCommand(p => { }, null);

            command.CanExecuteChanged += (s, e) => { };
            command.CanExecuteChanged -= (s, e) => { };
        }
    }
}
