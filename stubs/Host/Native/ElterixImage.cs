// Stands in for the native host's image interface (ElterixImage): a picture the host asks the managed
// API to load (ElterixClrImageHelperImpl.LoadImage), measure and draw.
public abstract class ElterixImage
{
}
