using Microsoft.Extensions.DependencyInjection;
using System;
using System.Runtime.CompilerServices;
namespace GARDANIA.RegoCheck.Core.Helpers
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Null until Initialize runs, and GetService throws NullReferenceException if it is called
        /// before then.
        /// </summary>
        public static IServiceProvider Services { get; private set; }

        public static void Initialize(IServiceProvider serviceProvider) => Services = serviceProvider;

        /// <summary>
        /// Gets the service of type <typeparamref name="T"/> from <see cref="Services"/>.
        /// </summary>
        public static T GetService<T>()
        {
            // Returns default for an unregistered type instead of throwing.
            return Services.GetService<T>();
        }
    }
}
