// Stands in for the host's GRADIENT_TYPE, the kind of a gradient fill (the values of DxAPIGradientType).
public enum GRADIENT_TYPE
{
    Linear = 0
}
