// Stand-in for Microsoft.Practices.Unity.Configuration, which no registry serves here: reads
// <container><register type="…" mapTo="…"><lifetime type="…"/></register></container>, types by
// assembly-qualified name, and registers them in the container.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        public ContainerElementCollection Containers { get; } = new ContainerElementCollection();

        protected override void DeserializeSection(XmlReader reader)
        {
            Containers.AddRange(XElement.Load(reader).Elements("container").Select(c => new ContainerElement(c)));
        }
    }

    public class ContainerElementCollection : List<ContainerElement>
    {
        /// <summary>The container that has no name.</summary>
        public ContainerElement Default => Find(c => c.Name == null);
    }

    public class ContainerElement
    {
        private readonly XElement _element;

        public ContainerElement(XElement element)
        {
            _element = element;
        }

        internal string Name => (string)_element.Attribute("name");

        public void Configure(IUnityContainer container)
        {
            foreach (var register in _element.Elements("register"))
            {
                // Each type must load through Type.GetType, so it must be assembly-qualified or
                // found in this assembly or mscorlib. Unlike Unity's own section, aliases such as
                // singleton are not applied here, and neither are alias, namespace or assembly
                // elements.
                var from = Type.GetType((string)register.Attribute("type"), true);
                var to = Type.GetType((string)register.Attribute("mapTo"), true);
                var lifetime = (string)register.Element("lifetime")?.Attribute("type");
                container.RegisterType(from, to,
                    lifetime == null ? null : (LifetimeManager)Activator.CreateInstance(Type.GetType(lifetime, true)));
            }
        }
    }
}
