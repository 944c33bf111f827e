/*
 * Id is marked as the key through the DataAnnotations Key attribute. The class has no data
 * contract attributes.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class NLocationType
    {
        [Key]
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
