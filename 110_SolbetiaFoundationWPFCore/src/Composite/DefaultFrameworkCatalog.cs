/*
 * Composable part catalog that serves a fixed sequence of part definitions given at construction.
 * The bootstrapper uses it to add framework default parts that the application's catalogs do not
 * already export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    internal class DefaultFrameworkCatalog : ComposablePartCatalog
    {
        private IEnumerable<ComposablePartDefinition> _parts;

        public override IQueryable<ComposablePartDefinition> Parts
        {
            get
            {
                return _parts.AsQueryable();
            }
        }

        public DefaultFrameworkCatalog(IEnumerable<ComposablePartDefinition> parts)
        {
            // Null is rejected here so that Parts never calls AsQueryable on a null sequence.
            if (parts == null)
            {
                throw new ArgumentNullException("parts");
            }

            _parts = parts;
        }
    }
}
