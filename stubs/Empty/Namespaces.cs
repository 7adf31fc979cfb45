// Stand-ins for SimpleJSON, UnityWebSocket and Extensions: the scripts import these namespaces but
// use nothing from them, so each holds only an internal marker type that lets the import resolve.
namespace SimpleJSON
{
	internal class Imported { }
}

namespace UnityWebSocket
{
	internal class Imported { }
}

namespace Extensions
{
	internal class Imported { }
}
