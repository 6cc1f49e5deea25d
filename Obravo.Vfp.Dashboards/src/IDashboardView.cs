/*
 * Contract for dashboards that request data and receive it with options.
 */
namespace Obravo.Vfp.Dashboards
{
    public interface IDashboardView<in T, in TO>
    {
        event System.EventHandler LoadData;
        void BindData(T data, TO options);
    }
}
