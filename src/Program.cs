/*
 * Collects the public or protected methods of the public types of the TinyStandard profile, wraps
 * each in an ApiData record, and writes the list to standard output. ApiData captures three
 * strings per method and defines ordering and equality over them, so both output routines can sort
 * the shared list before printing. Passing "--text" prints only method full names, one per line;
 * otherwise a CSV with namespace, type and method columns is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mono.Cecil;
using Unity.IL2CPP.Common;
using Unity.Cecil.Awesome;

namespace PublicApiDumper
{
    /// <summary>
    /// Record of one method, compared and equated by namespace, then declaring type full name, then
    /// method full name.
    /// </summary>
    internal class ApiData : IComparable<ApiData>, IEquatable<ApiData>
    {
        public ApiData(MethodDefinition method)
        {
            this.Namespace = GetNamespace(method);
            this.TypeFullName = method.DeclaringType.FullName;
            this.MethodFullName = method.FullName;
        }

        /// <summary>
        /// Walks outward through the declaring types of nested types, so a method of Outer/Inner
        /// reports the namespace of Outer, the outermost enclosing type.
        /// </summary>
        private static string GetNamespace(MethodDefinition method)
        {
            TypeDefinition declaringType = method.DeclaringType;
            while (declaringType.IsNested)
            {
                declaringType = declaringType.DeclaringType;
            }

            return declaringType.Namespace;
        }

        public string Namespace { get; private set; }
        public string TypeFullName { get; private set; }
        public string MethodFullName { get; private set; }

        /// <summary>
        /// Orders ordinally by namespace, then type, then method, falling through to the next key
        /// only on a tie; a null other sorts before this instance.
        /// </summary>
        public int CompareTo(ApiData other)
        {
            if (object.ReferenceEquals(this, other)) {
                return 0;
            }
            if (other == null) {
                return 1;
            }

            int namespaceCompareTo = string.Compare(Namespace, other.Namespace, StringComparison.Ordinal);
            if (namespaceCompareTo != 0) {
                return namespaceCompareTo;
            }

            int typeFullNameCompareTo = string.Compare(TypeFullName, other.TypeFullName, StringComparison.Ordinal);
            if (typeFullNameCompareTo != 0) {
                return typeFullNameCompareTo;
            }

            return string.Compare(MethodFullName, other.MethodFullName, StringComparison.Ordinal);
        }

        public bool Equals(ApiData other)
        {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            return Namespace == other.Namespace
                   && TypeFullName == other.TypeFullName
                   && MethodFullName == other.MethodFullName;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) {
                return false;
            }
            if (object.ReferenceEquals(this, obj)) {
                return true;
            }
            if (obj.GetType() != this.GetType()) {
                return false;
            }
            return Equals((ApiData)obj);
        }

        /// <summary>
        /// XOR of the same three strings that Equals compares, so equal records always produce the
        /// same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Namespace.GetHashCode()
                   ^ TypeFullName.GetHashCode()
                   ^ MethodFullName.GetHashCode();
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            var apis = new List<ApiData>();

            var profile = new ProfileTypeDatabase(Profiles.Profile.TinyStandard);

            foreach (var type in profile.AllPublicTypes()) {
                // Cecil lists constructors and property or event accessors in Methods, so these
                // are kept too when they pass the visibility filter.
                IEnumerable<MethodDefinition> methods = from m in type.Methods
                                                        where m.IsPublic || m.IsProtected()
                                                        select m;

                foreach (var method in methods) {
                    apis.Add(new ApiData(method));
                }
            }

            // Output is CSV unless some argument equals "--text" exactly.
            Console.Write(args.Contains("--text") ? TextApiOutput(apis) : CsvApiOutput(apis));
        }

        static string TextApiOutput(List<ApiData> apis)
        {
            var sb = new StringBuilder();

            // Sorts the caller's list in place with ApiData.CompareTo, so the list passed in is
            // reordered.
            apis.Sort();

            foreach (var api in apis) {
                sb.AppendLine(api.MethodFullName);
            }

            return sb.ToString();
        }

        static string CsvApiOutput(List<ApiData> apis)
        {
            var sb = new StringBuilder();

            sb.AppendLine("Namespace,Type,Method");

            apis.Sort();

            foreach (var api in apis) {
                // Only the method column is quoted, since Cecil method full names separate
                // parameter types with commas, e.g. "System.Void
                // N.T::M(System.Int32,System.String)".
                sb.AppendLine(api.Namespace + "," + api.TypeFullName + ",\"" + api.MethodFullName + "\"");
            }

            return sb.ToString();
        }
    }
}
