namespace Component.Contracts.Models
{
    using System.Collections.Generic;

    /// <inheritdoc cref="INavigationParameters" />
    public class NavigationParameters : Dictionary<string, object>, INavigationParameters
    {
    }
}
