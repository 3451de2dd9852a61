/*
 * Declares weebit lookup by name, listing of records or names, and bool-returning update and
 * create calls.
 */
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Weebit.Services
{
    public interface IWeebitService
    {
        WeebitData GetWeebit(string name);
        WeebitData[] GetWeebits();
        string[] GetWeebitNames();
        bool UpdateWeebit(WeebitData weebit);
        bool NewWeebit(WeebitData weebit);
    }
}
