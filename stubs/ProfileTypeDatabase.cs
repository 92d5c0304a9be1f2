// Stand-in for the profile type database library that Program.cs imports: it reads every *.dll in
// a class-library profile's folder with Mono.Cecil and yields the public types of those assemblies.
// The folder is $PROFILES_DIR/<profile name>, or profiles/<profile name> in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;

namespace Unity.IL2CPP.Common
{
    public static class Profiles
    {
        public enum Profile
        {
            TinyStandard
        }
    }

    public class ProfileTypeDatabase
    {
        private readonly List<AssemblyDefinition> assemblies;

        public ProfileTypeDatabase(Profiles.Profile profile)
        {
            string root = Environment.GetEnvironmentVariable("PROFILES_DIR") ?? "profiles";
            assemblies = Directory.GetFiles(Path.Combine(root, profile.ToString()), "*.dll")
                .Select(path => AssemblyDefinition.ReadAssembly(path))
                .ToList();
        }

        public IEnumerable<TypeDefinition> AllPublicTypes()
        {
            return assemblies.SelectMany(a => a.Modules).SelectMany(m => m.GetTypes()).Where(IsPublic);
        }

        // A nested type is public only where it and every type around it are public.
        private static bool IsPublic(TypeDefinition type)
        {
            return type.IsNested ? type.IsNestedPublic && IsPublic(type.DeclaringType) : type.IsPublic;
        }
    }
}
