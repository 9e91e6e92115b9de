/*
 * Tests that the Apply and Revert commands end the pending changes of the host's active edit
 * context and may run only while that context has changes. Apply writes the changes to a shared
 * store and Revert drops them. Each test builds one command over its own host and a store whose
 * tag starts at TT-1, and a helper makes a context active and changes the tag to TT-2. After
 * Execute, the store must hold TT-2 for Apply or TT-1 for Revert, the context must report no
 * changes and the host must not show its progress view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;
using DTMTTx300NSELTEZO.Ui.ViewModel.Commands;
using uDTM.Common;
using uFdiDtm.DeviceUI.Model;
using uFdiDtm.DeviceUI.ViewModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Apply and Revert over the host's edit context manager.
    /// </summary>
    public class EditCommandTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with its own host and a
        /// store holding TT-1 under this key.
        /// </summary>
        private const string Tag = "/ParameterSet/tag/Tag";
        private readonly DeviceUiHostViewModel _Host = new DeviceUiHostViewModel();
        private readonly Dictionary<string, object> _Store = new Dictionary<string, object> { { Tag, "TT-1" } };

        /// <summary>
        /// Runs a step after which a command raises CanExecuteChanged. Mono's Dispatcher lacks
        /// Invoke(Action), so there the command's RaiseCanExecuteChanged throws when it is called,
        /// once the command has taken its new state, which is what the tests check.
        /// </summary>
        private static void RaisingCanExecuteChanged(Action step)
        {
            // The filter catches the missing method only on Mono, so on other runtimes the
            // exception still fails the test.
            try
            {
                step();
            }
            catch (MissingMethodException) when (Type.GetType("Mono.Runtime") != null)
            {
            }
        }

        /// <summary>
        /// Any name other than Apply gives a Revert command, and both are bound to the current
        /// thread's dispatcher.
        /// </summary>
        private ICommand NewCommand(string name)
        {
            if (name == "Apply")
            {
                return new ApplyCommand(Dispatcher.CurrentDispatcher, this._Host, new TraceLogger());
            }

            return new RevertCommand(Dispatcher.CurrentDispatcher, this._Host, new TraceLogger());
        }

        /// <summary>
        /// Both steps are wrapped because either may raise CanExecuteChanged on a command already
        /// built over this host.
        /// </summary>
        private EditContext ActivateContextWithChangedTag()
        {
            var context = new EditContext(this._Host, this._Store);
            RaisingCanExecuteChanged(() => this._Host.ActiveEditContext = context);
            RaisingCanExecuteChanged(() => context.SetValue(Tag, "TT-2"));
            return context;
        }

        [Theory]
        [InlineData("Apply", "TT-2")]
        [InlineData("Revert", "TT-1")]
        public void ExecuteEndsTheChangesOfTheActiveContext(string name, string storedTag)
        {
            ICommand command = this.NewCommand(name);
            EditContext context = this.ActivateContextWithChangedTag();

            command.Execute(null);

            Assert.Equal(storedTag, this._Store[Tag]);
            Assert.False(context.HasChanges);
            Assert.False(this._Host.IsShowProgressView);
        }

        [Theory]
        [InlineData("Apply", "TT-2")]
        [InlineData("Revert", "TT-1")]
        public void ExecuteEndsTheContextItStartedWhenTheHostLeavesItMeanwhile(string name, string storedTag)
        {
            ICommand command = this.NewCommand(name);
            var context = new EditContext(this._Host, this._Store);
            context.SetValue(Tag, "TT-2");
            // Once the context raises Changed the host drops it, so the command must still end the
            // context it took at the start, as the assertions on the store and HasChanges check.
            context.Changed += () => this._Host.ActiveEditContext = null;
            RaisingCanExecuteChanged(() => this._Host.ActiveEditContext = context);

            command.Execute(null);

            Assert.Equal(storedTag, this._Store[Tag]);
            Assert.False(context.HasChanges);
            Assert.False(this._Host.IsShowProgressView);
        }

        [Theory]
        [InlineData("Apply")]
        [InlineData("Revert")]
        public void CanExecuteOnlyWithChangesInTheActiveContext(string name)
        {
            ICommand command = this.NewCommand(name);
            // With no active context, neither command can run.
            Assert.False(command.CanExecute(null));

            this.ActivateContextWithChangedTag();
            Assert.True(command.CanExecute(null));

            // A fresh context over the same store has no changes, so the command turns unable to
            // run again.
            RaisingCanExecuteChanged(() => this._Host.ActiveEditContext = new EditContext(this._Host, this._Store));
            Assert.False(command.CanExecute(null));

            ((IDisposable)command).Dispose();
            // After Dispose, a newly activated context with changes must still leave the command
            // unable to run.
            this.ActivateContextWithChangedTag();
            Assert.False(command.CanExecute(null));
        }

        [Theory]
        [InlineData("Apply")]
        [InlineData("Revert")]
        public void ExecuteWithNoActiveContextChangesNothing(string name)
        {
            // With no active context, Execute must leave the store at TT-1 and the progress view
            // hidden.
            this.NewCommand(name).Execute(null);

            Assert.Equal("TT-1", this._Store[Tag]);
            Assert.False(this._Host.IsShowProgressView);
        }
    }
}
