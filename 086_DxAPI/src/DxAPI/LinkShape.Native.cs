using System;
using System.Drawing;
using BOOL = System.Boolean;

namespace DxAPI
{
	/// <summary>The other half of LinkShape: its end points and the shapes it joins.</summary>
	public partial class LinkShape
	{
		/// <summary>Moves the start point of the link; bReroute re-routes its line, bUpdate redraws it.</summary>
		public unsafe BOOL SetStartPt(PointF value, BOOL bReroute, BOOL bUpdate)
		{
			GLink* source = GetSource(null);
			bool result = source != null && Module1.GLink_SetEndPoint(source, true, value);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe BOOL SetEndPt(PointF value, BOOL bReroute, BOOL bUpdate)
		{
			GLink* source = GetSource(null);
			bool result = source != null && Module1.GLink_SetEndPoint(source, false, value);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The shape at the start (bStart) or end of the link, or null.</summary>
		protected unsafe Shape GetEndPointShape(BOOL bStart)
		{
			GLink* source = GetSource(null);
			GObj* end = source == null ? null : Module1.GLink_GetEndPointObject(source, bStart);
			GC.KeepAlive(this);
			return end == null ? null : (Shape)GetObjectCreator().Create(end);
		}
	}
}
