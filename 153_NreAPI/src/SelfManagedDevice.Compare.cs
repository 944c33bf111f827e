namespace NreAPI
{
	public partial class SelfManagedDevice
	{
		/// <summary>
		/// True when the other device is the same engine object as this one (the same device of
		/// the project), however each of them was wrapped.
		/// </summary>
		public unsafe bool CompareInternalInfo(Device other)
		{
			if (other == null)
			{
				return false;
			}
			void* mine = this.GetActualObject();
			void* theirs = other.GetActualObject();
			return (mine != null && mine == theirs) || (this.GetDeviceIndex() > 0 && this.GetDeviceIndex() == other.GetDeviceIndex());
		}
	}
}
