// Stands in for the host's Report_Range, the range of a report (an int: 0 none, 1 project, 2 drawing, 3 drawings, 4 selection, 5 site list).
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct Report_Range
{
}
