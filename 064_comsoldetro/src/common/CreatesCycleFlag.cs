/*
 * Carries one flag, false at construction, telling whether something creates a cycle; only
 * same-assembly code can set it, and GetDataName renders it as tab-prefixed text.
 */
namespace com.soldetro.common {
    public class CreatesCycleFlag : DescribedBase {
        private bool createsCycle;

        public CreatesCycleFlag() {
            createsCycle = false;
        }

        public virtual bool IsCreatesCycle() {
            return createsCycle;
        }

        internal virtual void SetCreatesCycle(bool value) {
            createsCycle = value;
        }

        protected internal override string GetDataName() {
            return "\tcreatesCycle = " + (createsCycle ? "true" : "false");
        }
    }
}
