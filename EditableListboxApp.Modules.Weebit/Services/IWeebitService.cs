/*
 * Contract for loading, listing and saving weebit records by name; inserts and updates report
 * success as a bool.
 */
using WidgeNet2.Infrastructure;
using System.Windows;

namespace EditableListboxApp.Modules.Weebit.Services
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
