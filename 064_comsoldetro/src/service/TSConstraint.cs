/*
 * Abstract base for constraints holding a priority, an optional name, valid and fulfilled flags
 * and a link to a TSConstraintManager. Changing the priority or name fires a change event through
 * the manager's event manager after recomputing validity, and nothing is sent while no manager or
 * event manager is set. setValid keeps the rule that a constraint cannot stay fulfilled once it is
 * invalid. clone copies the fields through copy and re-derives validity with the subclass's
 * checkValidity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.graph.events;
using com.soldetro.service.events;
using com.soldetro.util.events;

namespace com.soldetro.service
{
    [Serializable]
    public abstract class TSConstraint : java.lang.Object, TSChildEventSource, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, ISerializable, TSHasPriorityConstraint
    {
        public virtual void setFulfilled(bool fulfilled)
        {
            this.fulfilled = fulfilled;
        }

        public virtual bool isFulfilled()
        {
            return this.fulfilled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSConstraint(int priority)
            : base()
        {
            this.constraintManager = null;
            this.fulfilled = false;
            this.valid = false;
            this.priority = 0;
            this.name = null;
            this.priority = priority;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void copy(TSConstraint tsc)
        {
            // Flags are reset rather than copied, so a copy starts unfulfilled and invalid until
            // validity is checked again; the name is copied only when present.
            this.fulfilled = false;
            this.valid = false;
            this.priority = tsc.getPriority();
            if (tsc.getName() != null)
            {
                this.name = (string)((string)tsc.getName()).Clone();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void fireConstraintChangedEvent()
        {
            if (this.getConstraintManager() != null && this.getConstraintManager().getEventManager() != null)
            {
                // Validity is refreshed before the event so listeners see the current state;
                // through setValid this can also clear fulfilled.
                this.setValid(this.checkValidity());
                TSEventManager eventManager = this.getConstraintManager().getEventManager();
                TSConstraintChangeEvent.EnsureInitialized();
                eventManager.fireEvent((TSEvent)new TSConstraintChangeEvent(4L, new TSConstraintChangeEventData((object)this, (object)null, (object)null)));
            }
        }

        public virtual TSConstraintManager getConstraintManager()
        {
            return this.constraintManager;
        }

        public virtual string getName()
        {
            return this.name;
        }

        public virtual int getPriority()
        {
            return this.priority;
        }

        public virtual bool isValid()
        {
            return this.valid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setValid(bool valid)
        {
            this.valid = valid;
            // Example: fulfilled true and valid set to false leaves fulfilled false; setting valid
            // true never sets fulfilled.
            if (this.isFulfilled() && !this.isValid())
            {
                this.setFulfilled(false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSConstraint()
            : this(0)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setPriority(int i)
        {
            int oldPriority = this.priority;
            this.priority = i;
            // Only a real change fires: setting the priority to 3 when it is already 3 sends
            // nothing.
            if (oldPriority != i)
            {
                this.fireConstraintChangedEvent();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setName(string str)
        {
            string oldName = this.name;
            this.name = str;
            // Compares the old and new names through TSSystem.equals and fires only when they
            // differ.
            if (!com.soldetro.util.TSSystem.equals((object)oldName, (object)str))
            {
                this.fireConstraintChangedEvent();
            }
        }

        public virtual void setConstraintManager(TSConstraintManager tscm)
        {
            this.constraintManager = tscm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            TSConstraint o = null;
            try
            {
                // base.clone gives a field copy, copy then resets the flags and copies the
                // priority, and validity is recomputed on the clone. If cloning is not supported,
                // the exception is swallowed and null is returned.
                o = (TSConstraint)base.clone();
                o.copy(this);
                o.setValid(o.checkValidity());
            }
            catch (java.lang.CloneNotSupportedException)
            {
            }
            return o;
        }

        public static int nextID()
        {
            // Returns the counter and then advances it, so the first call gives 1 and the next
            // gives 2; the counter is shared by all constraints.
            int id = nextId;
            nextId++;
            return id;
        }

        public virtual object getParentEventSource()
        {
            // The manager acts as parent for event propagation; this is null when the constraint
            // is not attached.
            return this.constraintManager;
        }

        private TSConstraintManager constraintManager;

        private bool fulfilled;

        private bool valid;

        private int priority;

        private string name;

        private static int nextId = 1;

        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization goes through the IKVM helpers, which write and read the Java-style
            // fields.
            global::ikvm.@internal.Serialization.writeObject((object)this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        protected TSConstraint(SerializationInfo info, StreamingContext context)
        {
            global::ikvm.@internal.Serialization.readObject((object)this, info);
        }

        public abstract bool checkValidity();

        public abstract TSConstraint cloneWithAttributes();
    }
}
