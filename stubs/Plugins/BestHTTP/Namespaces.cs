// Stand-in for BestHTTP: namespaces that src imports and never uses; a namespace exists only
// through a type.
namespace BestHTTP.JSON { internal static class Imported { } }
namespace BestHTTP.WebSocket { internal static class Imported { } }
namespace BestHTTP.SignalR.Hubs.LowLevel { internal static class Imported { } }
namespace BestHTTP.SignalR.Connections.TransportEventArguments { internal static class Imported { } }
namespace BestHTTP.SignalR.Encoders { internal static class Imported { } }
