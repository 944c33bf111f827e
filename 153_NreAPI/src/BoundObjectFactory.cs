/*
 * Creates bound objects for a collection. AddDeviceToCollectionInternal makes one, binds it to the
 * device, adds it to the collection, then sets the engine flag and calls PostGenerate. Subclasses
 * may override PostGenerate and GenerateObject.
 */
using System;
using System.Runtime.InteropServices;

namespace NreAPI
{
	public partial class BoundObjectFactory<T, colType> where T : BoundObject, colType, new()
	{
		protected virtual T GenerateObject()
		{
			T result;
			if (default(T) != null)
			{
				result = default(T);
			}
			else
			{
				result = Activator.CreateInstance<T>();
			}
			return result;
		}

		protected virtual void PostGenerate(T obj)
		{
		}

		internal T GenerateObjectInternal()
		{
			return GenerateObject();
		}

		internal void PostGenerateInternal(T obj)
		{
			PostGenerate(obj);
		}

		/// <summary>
		/// BindToDevice must run before AddInternal, because AddInternal marks the object
		/// engine-created and BindToDevice would then throw. The flag is afterwards overwritten
		/// with bIsEngineCreated.
		/// </summary>
		internal unsafe void AddDeviceToCollectionInternal(NreDevice* pDev, BoundCollection<colType> col, [MarshalAs(UnmanagedType.U1)] bool bIsEngineCreated)
		{
			T val = GenerateObject();
			val.BindToDevice(new Device((NXIBase*)pDev));
			col.AddInternal(val);
			val.m_bCreatedByEngine = bIsEngineCreated;
			PostGenerate(val);
		}
	}
}
