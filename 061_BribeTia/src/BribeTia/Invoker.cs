/*
 * Gives callers a public static entry point that runs Module1's initializer.
 */
namespace BribeTia {
public class Invoker {
    static public void Init(){
    Module1.Initializer();
    }
};
}
