/*
 * Holds two integer positions with a flag each and a rank, which NodeOrderComparer reads directly.
 * Rank has a getter but no setter here, so it is set through its internal field.
 */
namespace com.soldetro.common {

	public class NodeCoordinates : java.lang.Object {

		public const   int DirectionFirst = 0;
		public const   int DirectionSecond = 1;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  NodeCoordinates() {
		}

		public   int GetRank() {
			return Rank;
		}

		public   void SetFirst(int i) {
			First = i;
		}

		public   void SetSecond(int i) {
			Second = i;
		}

		public   void SetFirstFlag(int i) {
			FirstFlag = i;
		}

		public   void SetSecondFlag(int i) {
			SecondFlag = i;
		}

		/// <summary>
		/// Swaps DirectionFirst and DirectionSecond; any other value maps to 1 - i.
		/// </summary>
		public static   int Invert(int i) {
			return 1 - i;
		}

		public   int GetFirstFlag() {
			return FirstFlag;
		}

		public   int GetSecondFlag() {
			return SecondFlag;
		}

		internal int First;
		internal int Second;
		internal int FirstFlag;
		internal int SecondFlag;
		internal int Rank;
	}
}
