/*
 * Holds an enabled flag and a java.util.Map of options behind plain virtual getters and setters,
 * on top of ObjectListHolder. The constructor sets neither field, so enabled starts false and the
 * map stays null until SetOptions is called.
 */
using System;
using System.Runtime.CompilerServices;
using java.util;


namespace com.soldetro.common {

public class ConfigurableOptions : ObjectListHolder {
   private  bool enabled;
   private  java.util.Map options;
   [MethodImpl(MethodImplOptions.NoInlining)]
   public ConfigurableOptions() {
      GC.KeepAlive(this);
   }
   
   public virtual  bool IsEnabled() {
      return enabled;
   }
   
   public virtual  void SetEnabled(bool value) {
      enabled = value;
   }
   
   public virtual  java.util.Map GetOptions() {
      return options;
   }
   
   public virtual  void SetOptions(java.util.Map value) {
      options = value;
   }
}

}
