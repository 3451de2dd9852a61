using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.SysStatus.Services
{
    /// <summary>
    /// Registered as a container-controlled singleton, so every resolver shares this instance.
    /// </summary>
    public class SysStatusService : ISysStatusService
    {
        public void ProcessMessage(StatusMsg msg)
        {
        }
    }
}
