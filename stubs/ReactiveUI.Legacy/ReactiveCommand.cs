// Stand-in for ReactiveUI.Legacy.ReactiveCommand (absent from the ReactiveUI versions the registry
// serves): ConstanteChartViewModel.cs has "using static ReactiveUI.Legacy.ReactiveCommand;" but
// calls none of its members, so the class is empty and only lets that directive resolve.
namespace ReactiveUI.Legacy
{
    public static class ReactiveCommand
    {
    }
}
