// Stands in for the .NET Framework's System.AddIn under Mono: the attribute the add-in is marked with.
namespace System.AddIn
{
    /// <summary>
    /// Marks a class as an add-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddInAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddInAttribute"/> class.
        /// </summary>
        /// <param name="name">The name of the add-in.</param>
        public AddInAttribute(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the publisher.
        /// </summary>
        public string Publisher { get; set; }
    }
}
