/*
 * Checks that ShellViewModel shows the splash until ReactNativeHost reports its content as loaded,
 * and shows it again once the content unloads.
 */
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.ReactExtensions;
using SeldaNix.ViewModels;
using System.Collections.Generic;
using System.Windows.Threading;
using Xunit;

namespace SeldaNix.Tests
{
    public class ShellViewModelTests
    {
        [Fact]
        public void SplashShowsUntilReactContentLoadsAndAfterItUnloads()
        {
            ReactNativeHost reactNativeHost = new ReactNativeHost();
            ShellViewModel viewModel = new ShellViewModel(new ApplicationManager(Dispatcher.CurrentDispatcher), reactNativeHost);
            List<string> changes = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            Assert.True(viewModel.SplashVisibility);

            // Start raises ReactContentLoaded synchronously through ReactInstance, so the view
            // model can be checked at once without running the dispatcher.
            reactNativeHost.Start();
            Assert.False(viewModel.SplashVisibility);

            reactNativeHost.Stop();
            Assert.True(viewModel.SplashVisibility);
            // One notification per change, and none for the initial value.
            Assert.Equal(new[] { nameof(ShellViewModel.SplashVisibility), nameof(ShellViewModel.SplashVisibility) }, changes);
        }
    }
}
