/*
 * Identifies a tech tag type by Guid id or by name, and judges resolution by the id alone.
 */
using System;

namespace Solbetia.Foundation.Catalog.Services.Common
{
    public class TechTagTypeIdentifier
    {
        public string Name { get; set; }

        public Guid Id { get; set; }

        public bool IsResolved { get { return Id != Guid.Empty; } }

        public TechTagTypeIdentifier(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// Id keeps its default value here, so IsResolved is false until an id is assigned.
        /// </summary>
        public TechTagTypeIdentifier(string name)
        {
            Name = name;
        }

        internal TechTagTypeIdentifier(Guid id, string name)
        {
            Id = id;
            Name = name;
        }


        public override string ToString()
        {
            return string.Format("Name: {0}, Id: {1}", Name, Id);
        }

    }
}
