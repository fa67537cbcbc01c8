// Stand-in for NDesk.Options, which is not served here: its OptionSet hands on to Mono.Options, its successor.
namespace NDesk.Options
{
    public class OptionSet : Mono.Options.OptionSet
    {
    }
}
