// A small class library that the tests lay in a profile folder for the program to dump.
namespace Zoo
{
    public class Animal
    {
        public void Eat(int amount, string food) { }
        protected void Sleep() { }
        protected internal void Breathe() { }
        internal void Hide() { }
        private void Dream() { }
        private protected void Hunt() { }

        public class Cub
        {
            public void Play() { }
        }
    }

    class Keeper
    {
        public void Feed() { }
    }
}

namespace Alpha
{
    public class betaRay
    {
        public void Run() { }
    }

    public class Gamma
    {
        public void Run() { }
    }
}
