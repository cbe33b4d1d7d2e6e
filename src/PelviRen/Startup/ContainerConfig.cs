using Autofac;
using PelviRen.UI.Prototype;

namespace PelviRen.Startup
{
    public static class ContainerConfig
    {
        public static IContainer Configure()
        {
            var builder = new ContainerBuilder();
            // Each resolve creates a new LANTELINTestWrapper, since AsSelf uses per-dependency lifetime
            // by default.
            builder.RegisterType<LANTELINTestWrapper>().AsSelf();

            return builder.Build();
        }
    }
}
