/*
 * Checks a repository that maps string paths to view types and builds the views through a
 * dependency-injection provider. When a view-model factory is registered with a path, the
 * repository uses it to set the view's binding context. The tests cover the factory's result, an
 * explicit context that overrides it, and the exceptions for unknown paths, duplicate paths and
 * views the provider cannot build.
 */
namespace Component.Core.Forms.Tests
{
    using System;
    using System.Threading.Tasks;
    using Component.Contracts;
    using Component.Core.Forms.Repositories;
    using Microsoft.Extensions.DependencyInjection;
    using Xamarin.Forms;
    using Xunit;

    public class ViewRepositoryTests
    {
        /// <summary>
        /// Label and the factory are registered with the provider and Button is not, which the
        /// failure test relies on.
        /// </summary>
        private readonly ViewRepository _repository = new ViewRepository(new ServiceCollection()
            .AddTransient<Label>()
            .AddTransient<PathViewModelFactory>()
            .BuildServiceProvider());

        [Fact]
        public async Task RegisteredView_ComesWithItsFactorysViewModel()
        {
            await _repository.Register<Label, PathViewModelFactory>("title");
            await _repository.Register<Label>("plain");

            // The factory receives the path, so "title" yields "view model of title"; a path
            // registered without a factory leaves the context null.
            Assert.Equal("view model of title", (await _repository.Retrieve<Label>("title")).BindingContext);
            Assert.Null((await _repository.Retrieve<Label>("plain")).BindingContext);
        }

        [Fact]
        public async Task ExplicitBindingContext_WinsOverTheFactory()
        {
            await _repository.Register<Label, PathViewModelFactory>("title");

            Assert.Equal("given", (await _repository.Retrieve<Label>("title", "given")).BindingContext);
        }

        [Fact]
        public async Task UnknownPathDuplicatePathAndUnregisteredView_Throw()
        {
            await _repository.Register<Label>("title");
            await _repository.Register<Button>("button");

            await Assert.ThrowsAsync<InvalidOperationException>(() => _repository.Retrieve<Label>("missing"));
            // The path is known, but the provider cannot build a Button, so retrieval fails.
            await Assert.ThrowsAsync<InvalidOperationException>(() => _repository.Retrieve<Button>("button"));
            await Assert.ThrowsAsync<ArgumentException>(() => _repository.Register<Label>("title"));
        }

        private class PathViewModelFactory : IViewModelFactory
        {
            public Task<object> CreateViewModel(string viewPath) => Task.FromResult<object>("view model of " + viewPath);
        }
    }
}
