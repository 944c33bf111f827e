// The project's own unit tests (109) test the items' internal checks.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Solbetia.SetDiscount.UnitTests")]
