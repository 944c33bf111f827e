// Stands in for the host's ArrowType: the arrow heads of a line, one value for both ends
// (multiples of 32: 32/64 style 1 left/right, 96 both; 128/160/192 style 2; 224/256/288 style 3).
public enum ArrowType
{
    None = 0
}
