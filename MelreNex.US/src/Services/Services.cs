// ILogbookEntryManager imports this namespace; nothing is declared in it.
namespace MelreNex.US.Services
{
}
