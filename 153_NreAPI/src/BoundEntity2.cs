/*
 * Ties a bound-object factory to a device and registers the result with that device's native API
 * context. CreateEntity walks from the managed Device to its native device and context, creates
 * the context's entity compound on first use, and adds the new entity to it. Content asks the
 * factory to bind a collection and caches it. GetItem goes the other way, scanning the context's
 * bound objects for one linked to a BoundCollection2 owned by this entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace NreAPI
{
    public unsafe partial class BoundEntity2<T> : BoundEntityBase
    {
        public BoundObjectFactory2<T> m_Factory;
        public BoundCollection2<T> m_collection;

        public Device m_Device;
        public BoundEntityType m_Type;
        public Device.BoolDeviceMethod m_filterMethod;

        /// <summary>
        /// Returns the cached collection when it is set, otherwise binds one through the factory
        /// and caches it. A null result from BindCollection is not cached, so the next read tries
        /// again. With no factory the property returns null.
        /// </summary>
        public BoundCollection2<T> Content
        {
            get
            {
                if (m_collection != null)
                {
                    return m_collection;
                }

                if (m_Factory != null)
                {
                    BoundCollection2<T> newcol = m_Factory.BindCollection(m_Device, this);
                    m_collection = newcol;
                    return newcol;
                }

                return null;
            }
        }

        /// <summary>
        /// The shorter overloads default the type to BoundEntityTypePhysicalChildren and the filter
        /// method to null.
        /// </summary>
        public static BoundEntity2<T> CreateEntity(BoundObjectFactory2<T> factory, Device dev)
        {
            return CreateEntity(factory, dev, BoundEntityType.BoundEntityTypePhysicalChildren, null);
        }

        public static BoundEntity2<T> CreateEntity(BoundObjectFactory2<T> factory, Device dev, BoundEntityType type)
        {
            return CreateEntity(factory, dev, type, null);
        }

        /// <summary>
        /// Returns null when the device is null or any native handle on the path is zero. Otherwise
        /// the new entity is added to the compound's m_List, so each successful call registers a
        /// separate entity.
        /// </summary>
        public static BoundEntity2<T> CreateEntity(BoundObjectFactory2<T> factory, Device dev, BoundEntityType type, Device.BoolDeviceMethod filterMethodPtr)
        {
            if (dev == null)
            {
                return null;
            }

            IntPtr hPtr = (IntPtr)dev.GetNreDevice();
            if (hPtr == IntPtr.Zero) 
            {
                return null;
            }
            NreDevice pDevice = BaseObject.Convert(hPtr);
            
            IntPtr hNRE = pDevice.ConvertFromClassMemberPtr(0);
            if (hNRE == IntPtr.Zero)
            {
                return null;
            }
            NreApiContextWrapper pNRE = BaseObject.Convert(hNRE);

            IntPtr hcValPtr = pNRE.get_m_EntitiesPtr();
            BoundEntityCompound m_entities = BaseObject.Convert(hcValPtr);

            // The compound is stored on the context and then read back through the pointer getter,
            // so m_entities refers to the instance the context holds.
            if (m_entities == null)
            {
                pNRE.set_m_Entities(new BoundEntityCompound());
                hcValPtr = pNRE.get_m_EntitiesPtr();
                m_entities = BaseObject.Convert(hcValPtr);
            }

            BoundEntity2<T> newentity = new BoundEntity2<T>(factory, dev, type, filterMethodPtr);

            m_entities.m_List.Add(newentity);

            return newentity;
        }

        /// <summary>
        /// Returns default(T) when the device, its native handles or the handle list is missing, or
        /// when no bound object is linked to a collection of this entity. Otherwise it returns the
        /// first match in list order. KeepAlive keeps this entity reachable until the scan
        /// finishes.
        /// </summary>
        public T GetItem(Device dev)
	    {
            T null_object = default(T);

            if (dev == null)
            {
                return null_object;
            }

            IntPtr hDev = (IntPtr)dev.GetNreDevice();
            if (hDev == IntPtr.Zero)
            {
                return null_object;
            }

            NreDevice pDevice = BaseObject.Convert(hDev);

            IntPtr hNRE = pDevice.ConvertFromClassMemberPtr(1);
            if (hNRE == IntPtr.Zero)
            {
                System.GC.KeepAlive(this);
                return null_object;
            }
            NreApiContextWrapper pinguipinguPtr = BaseObject.Convert(hNRE);

            IntPtr bovaess= pinguipinguPtr.get_m_CLIBOHANDSPtr();
            List<BoundObject> myHandlesObj = BaseObject.Convert(bovaess);
            if (myHandlesObj == null)
            {
                System.GC.KeepAlive(this);
                return null_object;
            }

            foreach(BoundObject tmp_bo in myHandlesObj)
            {
                if (tmp_bo == null)
                {
                    continue;
                }

                LinkedList<IList> bc = tmp_bo.m_Collections;
                if (bc == null)
                {
                    continue;
                }

                foreach(IList tmp_base2 in bc)
                {
                    // A linked collection of another element type yields null here and is
                    // skipped, as are null entries.
                    BoundCollection2<T> tmp_base = tmp_base2 as BoundCollection2<T>;
                    if (tmp_base == null) continue;

                    if (tmp_base.m_BoundEntity == this)
                    {
                        System.GC.KeepAlive(this);
                        return (T)(object)tmp_bo;
                    }
                }
            }

            System.GC.KeepAlive(this);
            return null_object;
        }

        internal override void OnDelete(int devIndex)
        {
        }

        /// <summary>
        /// Rejects a null native device and an entity whose own device or native handle is missing.
        /// For site-content entities, pDev's API context pointer must also equal this entity's
        /// native device handle. Other entity types pass once those handles exist.
        /// </summary>
        internal override unsafe bool IsSupported(NreDevice* pDev, ref BoundObject bo)
        {
	        //bo is reserved for future usage, must be null
        
	        if( pDev == null) 
                return false;


            Device tmpDev = m_Device;
            if (tmpDev == null)
            {
                return false;
            }

            IntPtr hPtrDevice = (IntPtr)tmpDev.GetNreDevice();
            if (hPtrDevice == IntPtr.Zero)
            {
                return false;
            }

            if (BoundEntityType.BoundEntityTypeSiteContent == m_Type)
            {
                IntPtr ptrNreDevice = pDev->GetNreApiContext();
                if (ptrNreDevice != hPtrDevice)
                {
                    System.GC.KeepAlive(this);
                    return false;
                }
            }
        
            bo = null;
            System.GC.KeepAlive(this);
	        return true;
        }

	    internal override BoundEntityType GetEntityType() { return m_Type; }
    }
}
