/*
 * Holds the state shared by the graph objects that derive from it: a process-wide id, a name, user
 * and utility payloads, an owner link and a bit set of status flags. A container drives ownership
 * through onInsert, onRemove and onDiscard. setOwner refuses to change owners while the owned bit
 * is set, so removal must clear that bit before the object is inserted elsewhere. Cloning copies
 * fields through the base classes, then gives the copy a fresh id and resets it with
 * initGraphObject. A deep clone of anything but a graph or manager then reapplies the name and
 * visibility through copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using global::com.soldetro.util;
using global::com.soldetro.util.events;

namespace com.soldetro.graph
{
    [Implements(new string[] {"com.soldetro.util.events.TSChildEventSource"})]
    [global::System.Serializable]
    [SourceFile((string) null)]
    public abstract class PrinoVanObject : TSConcreteAttributedObject, TSChildEventSource
    {
    	/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
    	public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        // Shared by all instances; the constructor and clone both draw from it, so ids differ
        // between objects made in this process unless setID assigns one.
        private static PrinoVanObject.IdGenerator idGenerator;
        // Kept as its own field rather than a bit in flags; setMarked and setAllMarked change it.
        private bool marked;
        // When true, clone(bool) stores each new clone in the source object's utility object.
        private static bool storeCloneInUtilityObject;
        private long id;
        // Bit set made of the constants below: 1 topology, 2 owned, 4 visible, 8 discarded.
        // resetMembersToDefault sets it to 4, which is visible only.
        protected internal int flags;
        internal object utilityObject;
        internal object userObject;
        internal object name;
        // Container this object was inserted into. getOwnerGraph casts it to PrinoVan, so that
        // call fails if the owner is not a graph.
        internal PrinoVanObject owner;
        internal const int TopologyFlag = 1;
        internal const int OwnedFlag = 2;
        internal const int VisibleFlag = 4;
        internal const int DiscardedFlag = 8;
        private const long serialVersionUID = 1L;

        public abstract string getTypeObjectKey();

        public abstract PrinoVan getTransformGraph();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal static void InitializeStatics()
        {
        }

        public virtual object getName()
        {
            return this.name;
        }

        public virtual void setName(object obj)
        {
            this.name = obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrinoVan getOwnerGraph()
        {
            return (PrinoVan) this.owner;
        }

        public virtual object getUserObject()
        {
            return this.userObject;
        }

        public virtual bool isOwned()
        {
            if ((this.flags & 2) == 0)
                return false;
            return true;
        }

        public virtual void setUserObject(object obj)
        {
            this.userObject = obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getText()
        {
            object obj = this.getName();
            if (obj == null)
                return null;
            // A null name gives null text here, whereas getTagString returns an empty string.
            return java.lang.Object.instancehelper_toString(obj);
        }

        public virtual object getUtilityObject()
        {
            return this.utilityObject;
        }

        public virtual void setUtilityObject(object obj)
        {
            if (this.utilityObject == obj)
                return;
            this.utilityObject = obj;
        }

        public virtual long getID()
        {
            return this.id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrinoVanManager getOwnerGraphManager()
        {
            PrinoVan ownerGraph = this.getOwnerGraph();
            // Objects not inserted in a graph have no manager.
            if (ownerGraph != null)
                return ownerGraph.getOwnerGraphManager();
            return null;
        }

        internal virtual void SetDiscarded(bool isDiscarded)
        {
            // Clearing uses the complement mask: -9 is ~8, so flags 14 (owned, visible, discarded)
            // become 6.
            if (isDiscarded)
                this.flags |= 8;
            else
                this.flags &= -9;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object clone(bool shallow)
        {
            // base.clone runs TSConcreteAttributedObject.clone, which makes a field-by-field copy
            // and gives it its own attribute table.
            PrinoVanObject prinoVanObject = (PrinoVanObject) base.clone();
            // The field copy carried the source's id, so the copy needs a new one.
            prinoVanObject.id = PrinoVanObject.idGenerator.NextId();
            // Nulls name, user and utility objects, owner and subclass links, and sets flags to
            // visible only, so the clone starts unowned and not discarded.
            prinoVanObject.initGraphObject();
            // Graphs and managers skip this step. copy gets true, so only the shallow parts run:
            // name and visibility, plus any subclass shallow copying. The attribute table was
            // already taken over by base.clone.
            if (!shallow && !(this is PrinoVan) && !(this is PrinoVanManager))
                prinoVanObject.copy(this, true);
            // The source, not the clone, receives the reference, which lets callers map each
            // original to its copy.
            if (PrinoVanObject.isStoreCloneInUtilityObject())
                this.setUtilityObject(prinoVanObject);
            return prinoVanObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void copy(object obj, bool shallow)
        {
            if (obj == null)
                throw new IllegalArgumentException("null sourceObject");
            // This check runs only for shallow copies: the source's class must accept this object,
            // meaning this is of the source's class or a subclass. For extendable graph objects,
            // TSExtendableGraphObject.copy makes the same test first and throws ClassCastException
            // instead.
            if (!java.lang.Object.instancehelper_getClass(obj).isInstance(this) && shallow)
                throw new IllegalArgumentException("copy source & destination must be of same type");
            base.copy(obj, shallow);
            PrinoVanObject prinoVanObject = (PrinoVanObject) obj;
            // Names that are TSObjects are cloned so the two objects do not share one name object;
            // any other name is shared by reference.
            this.name = !(prinoVanObject.getName() is TSObject) ? prinoVanObject.getName() : ((TSObject) prinoVanObject.getName()).clone();
            // Only the visible bit is copied; the owned, discarded and topology bits keep this
            // object's values.
            this.setVisible(prinoVanObject.isVisible());
        }

        public virtual void emptyTopology()
        {
        }

        public PrinoVanObject getOwner()
        {
            return this.owner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void initGraphObject()
        {
            // Nulls are reset first, then flags return to their default; subclasses extend either
            // step.
            this.resetNullifableMembers();
            this.resetMembersToDefault();
        }

        public virtual bool isDiscarded()
        {
            if ((this.flags & 8) == 0)
                return false;
            return true;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static bool isStoreCloneInUtilityObject()
        {
            return PrinoVanObject.storeCloneInUtilityObject;
        }

        public virtual bool isVisible()
        {
            if ((this.flags & 4) == 0)
                return false;
            return true;
        }

        protected internal virtual void resetMembersToDefault()
        {
            this.flags = 4;
        }

        protected internal virtual void resetNullifableMembers()
        {
            this.name = null;
            this.userObject = null;
            this.owner = null;
            this.utilityObject = null;
        }

        public virtual void setMarked(bool value)
        {
            if (this.marked == value)
                return;
            this.marked = value;
        }

        public virtual void setOwned(bool isOwned)
        {
            if (isOwned)
                this.flags |= 2;
            else
                this.flags &= -3;
        }

        [Throws(new string[] {"java.lang.IllegalStateException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOwner(PrinoVanObject tsgo)
        {
            // An owned object may only be given the owner it already has; to move it, the owned
            // bit must be cleared first, as onRemove does.
            if (this.isOwned() && tsgo != this.owner)
                throw new IllegalStateException();
            this.owner = tsgo;
        }

        public virtual void setVisible(bool isVisible)
        {
            if (isVisible)
                this.flags |= 4;
            else
                this.flags &= -5;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal PrinoVanObject()
        {
            // A new object gets the next id and starts visible and unowned, with name and payloads
            // null.
            this.id = PrinoVanObject.idGenerator.NextId();
            this.resetMembersToDefault();
            GC.KeepAlive((object) this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getParentEventSource()
        {
            return this.getOwner();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            // A plain clone is deep: it calls clone(false).
            return this.clone(false);
        }

        public virtual void setID(long newid)
        {
            this.id = newid;
        }

        [Obsolete]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getTag()
        {
            return this.getName();
        }

        [Obsolete]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getTagString()
        {
            object name = this.getName();
            if (name == null)
                return "";
            return java.lang.Object.instancehelper_toString(name);
        }

        internal virtual bool HasTopologyFlag()
        {
            if ((this.flags & 1) == 0)
                return false;
            return true;
        }

        public virtual bool isMarked()
        {
            return this.marked;
        }

        public virtual bool isViewable()
        {
            return false;
        }

        public virtual bool isUnderAnchorGraph()
        {
            return false;
        }

        [Obsolete]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setTag(object userObject)
        {
            this.setName(userObject);
        }

        internal virtual void SetTopologyFlag(bool flagBit)
        {
            if (flagBit)
                this.flags |= 1;
            else
                this.flags &= -2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void onInsert(PrinoVanObject tsgo)
        {
            // setOwner runs before the owned bit is set, so inserting an object still owned by a
            // different container throws and changes nothing. Inserting with null clears both the
            // owner and the owned bit.
            this.setOwner(tsgo);
            this.setOwned(tsgo != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void onRemove(PrinoVanObject tsgo)
        {
            // Only the owned bit is cleared; the owner reference stays until the next setOwner.
            this.setOwned(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void onDiscard(PrinoVanObject tsgo)
        {
            // The finally block sets the discarded bit even if emptyTopology throws; the exception
            // still propagates.
            try
            {
                this.emptyTopology();
            }
            finally
            {
                this.SetDiscarded(true);
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static void setStoreCloneInUtilityObject(bool storeClone)
        {
            // Global switch that affects every later clone in the process.
            PrinoVanObject.storeCloneInUtilityObject = storeClone;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void nullifyUtilityObject()
        {
            this.setUtilityObject(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setAllMarked(bool flag)
        {
            this.setMarked(flag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string getAttributeString()
        {
            // Replaces the attribute listing of TSConcreteAttributedObject without calling it, so
            // toString shows these four fields and not the attributes.
            StringBuilder stringBuilder = new StringBuilder(128);
            stringBuilder.append("\towned = ");
            stringBuilder.append(this.isOwned());
            stringBuilder.append(TSSystem.eol);
            stringBuilder.append("\tdiscarded = ");
            stringBuilder.append(this.isDiscarded());
            stringBuilder.append(TSSystem.eol);
            stringBuilder.append("\tname = ");
            stringBuilder.append(this.getName());
            stringBuilder.append(TSSystem.eol);
            stringBuilder.append("\tid = ");
            stringBuilder.append(this.getID());
            stringBuilder.append(TSSystem.eol);
            return stringBuilder.toString();
        }

        [Throws(new string[] {"java.lang.Throwable"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void finalize()
        {
            // Marks the object discarded before base finalization runs.
            this.SetDiscarded(true);
            base.finalize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void nullifyUserObject()
        {
            this.setUserObject(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool userObjectInUse()
        {
            return this.getUserObject() != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool utilityObjectInUse()
        {
            return this.getUtilityObject() != null;
        }

        public virtual int levelNumber()
        {
            return 0;
        }

        public virtual void checkInvariants()
        {
        }

        static PrinoVanObject()
        {
            // Created once, before any instance, because the instance constructor draws ids from
            // it.
            PrinoVanObject.idGenerator = new PrinoVanObject.IdGenerator();
        }

        [HideFromJava]
        protected PrinoVanObject(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }

        [InnerClass((string) null, Modifiers.Private | Modifiers.Static)]
        [SourceFile((string) null)]
        internal class IdGenerator : java.lang.Object
        {
            /// <summary>
            /// Starts at 1, so this generator never issues 0.
            /// </summary>
            private long nextId;

            /// <summary>
            /// Synchronized on the generator, so concurrent constructors and clones each get a
            /// distinct id. Post-increment returns the current value: the first call returns 1 and
            /// leaves 2.
            /// </summary>
            [MethodImpl(MethodImplOptions.Synchronized)]
            internal virtual long NextId()
            {
                return this.nextId++;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IdGenerator()
            {
                this.nextId = 1L;
            }
        }
    }
}
