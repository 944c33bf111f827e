/*
 * Holds string constants whose values repeat their own field names, so code elsewhere can refer to
 * these keys through one shared definition instead of repeating literals.
 */
using System;

namespace Solbetia.Foundation.CCWConfigurator.CCWXML
{
    public static class CCWConfiguratorConstants
    {
        public static readonly String externalOptionalGroupType = "externalOptionalGroupType";
        public static readonly String ciscoServices = "ciscoServices";
        public static readonly String privateContent = "privateContent";
        public static readonly String spares = "spares";
        public static readonly String sourceProductName = "sourceProductName";
        public static readonly String isServiceOptionGroup = "isServiceOptionGroup";
    }
}
