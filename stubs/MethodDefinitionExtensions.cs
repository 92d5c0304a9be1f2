// Stand-in for the Mono.Cecil extension library that Program.cs imports: IsProtected() tells whether
// a method is protected or protected internal, the two kinds that code outside its assembly can see.
using Mono.Cecil;

namespace Unity.Cecil.Awesome
{
    public static class MethodDefinitionExtensions
    {
        public static bool IsProtected(this MethodDefinition method)
        {
            return method.IsFamily || method.IsFamilyOrAssembly;
        }
    }
}
