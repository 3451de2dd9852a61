/*
 * Contract for reading weeble designs by name or all at once, and for storing new or changed ones.
 */
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Weeble.Services
{
    public interface IWeebleService
    {
        WeebleData GetWeeble(string name);
        WeebleData[] GetWeebles();
        string[] GetWeebleNames();
        bool UpdateWeeble(WeebleData weeble);
        bool NewWeeble(WeebleData weeble);
    }
}
