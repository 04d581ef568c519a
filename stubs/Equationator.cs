// Stand-in for the Equationator library (an equation parser): BossApex.cs imports its namespace
// and uses nothing from it. A namespace only exists in a compiled library through a type, so it
// holds one empty internal class that nothing uses.
namespace Equationator
{
    internal static class Placeholder
    {
    }
}
