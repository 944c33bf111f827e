/*
 * Holds one Direction and an optional NodeGroup2 endpoint, and answers its state queries by
 * delegating to that Direction. Both constructors start from Undefined with no endpoint. SetRoute
 * then leaves the stored direction unchanged whenever the given one is not defined.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common {
	public class RouteHandle : global::java.lang.Object {
		internal global::com.soldetro.common.Direction currentRoute;
		internal global::com.soldetro.common.NodeGroup2 endpoint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRoute(global::com.soldetro.common.Direction direction)
		{
			// An undefined argument is ignored, so new RouteHandle(Undefined) stays Undefined and
			// a later call cannot clear a route that has been set.
			if (direction.IsDefined())
			{
				this.currentRoute = direction;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Reset()
		{
			this.currentRoute = global::com.soldetro.common.Direction.Undefined;
			this.endpoint = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteHandle(global::com.soldetro.common.Direction direction)
		{
			this.Reset();
			this.SetRoute(direction);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteHandle()
		{
			this.Reset();
		}

		/// <summary>
		/// Returns true regardless of the route or the endpoint.
		/// </summary>
		public bool IsActive()
		{
			return true;
		}

		public global::com.soldetro.common.Direction GetRoute()
		{
			return this.currentRoute;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public global::com.soldetro.common.Orientation GetPath()
		{
			return this.currentRoute.GetAxis();
		}

		internal void SetEndpoint(global::com.soldetro.common.NodeGroup2 group)
		{
			this.endpoint = group;
		}

		public global::com.soldetro.common.NodeGroup2 GetEndpoint()
		{
			return this.endpoint;
		}

		/// <summary>
		/// IsOpen, IsClosed, IsFixed and IsSelected report, in that order, whether the stored
		/// direction is vertical, horizontal, positive or negative.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsOpen()
		{
			return this.currentRoute.IsVertical();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsClosed()
		{
			return this.currentRoute.IsHorizontal();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsFixed()
		{
			return this.currentRoute.IsPositive();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsSelected()
		{
			return this.currentRoute.IsNegative();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool IsSameRoute(global::com.soldetro.common.RouteHandle other)
		{
			// Two handles count as sharing a route when Direction.IsParallelTo reports their
			// directions as parallel.
			return this.currentRoute.IsParallelTo(other.currentRoute);
		}
	}
}
