/*
 * Checks the dumper end to end: Run copies the compiled fixture library into a fresh TinyStandard
 * profile folder, points PROFILES_DIR at it and calls the program's entry point with Console.Out
 * captured. Each test compares the captured text with the full expected listing, as CSV and with
 * --text.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace PublicApiDumper.Tests
{
    public class ProgramTests
    {
        // Lays the fixture library in a TinyStandard profile folder and runs the program's entry point on it.
        private static string Run(params string[] args)
        {
            // A random folder name gives each call its own profile folder, holding only the
            // fixture's one dll.
            string profiles = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(profiles, "TinyStandard"));
            File.Copy(typeof(Zoo.Animal).Assembly.Location, Path.Combine(profiles, "TinyStandard", "ApiFixture.dll"));
            Environment.SetEnvironmentVariable("PROFILES_DIR", profiles);

            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            // The args array is wrapped in object[] so Main receives it as its single string[]
            // parameter; the instance is null because an entry point is static.
            Assembly.Load("PublicApiDumper").EntryPoint.Invoke(null, new object[] { args });
            Console.SetOut(console);
            return output.ToString();
        }

        [Fact]
        public void WritesPublicAndProtectedMethodsAsCsv()
        {
            // Internal Hide, private Dream, private protected Hunt and the non-public Keeper are
            // absent, while protected Sleep and protected internal Breathe appear; Gamma precedes
            // betaRay because uppercase letters come before lowercase ones in ordinal order.
            Assert.Equal(
                "Namespace,Type,Method\n" +
                "Alpha,Alpha.Gamma,\"System.Void Alpha.Gamma::.ctor()\"\n" +
                "Alpha,Alpha.Gamma,\"System.Void Alpha.Gamma::Run()\"\n" +
                "Alpha,Alpha.betaRay,\"System.Void Alpha.betaRay::.ctor()\"\n" +
                "Alpha,Alpha.betaRay,\"System.Void Alpha.betaRay::Run()\"\n" +
                "Zoo,Zoo.Animal,\"System.Void Zoo.Animal::.ctor()\"\n" +
                "Zoo,Zoo.Animal,\"System.Void Zoo.Animal::Breathe()\"\n" +
                "Zoo,Zoo.Animal,\"System.Void Zoo.Animal::Eat(System.Int32,System.String)\"\n" +
                "Zoo,Zoo.Animal,\"System.Void Zoo.Animal::Sleep()\"\n" +
                "Zoo,Zoo.Animal/Cub,\"System.Void Zoo.Animal/Cub::.ctor()\"\n" +
                "Zoo,Zoo.Animal/Cub,\"System.Void Zoo.Animal/Cub::Play()\"\n",
                Run());
        }

        [Fact]
        public void WritesMethodFullNamesWithText()
        {
            Assert.Equal(
                "System.Void Alpha.Gamma::.ctor()\n" +
                "System.Void Alpha.Gamma::Run()\n" +
                "System.Void Alpha.betaRay::.ctor()\n" +
                "System.Void Alpha.betaRay::Run()\n" +
                "System.Void Zoo.Animal::.ctor()\n" +
                "System.Void Zoo.Animal::Breathe()\n" +
                "System.Void Zoo.Animal::Eat(System.Int32,System.String)\n" +
                "System.Void Zoo.Animal::Sleep()\n" +
                "System.Void Zoo.Animal/Cub::.ctor()\n" +
                "System.Void Zoo.Animal/Cub::Play()\n",
                Run("--text"));
        }
    }
}
