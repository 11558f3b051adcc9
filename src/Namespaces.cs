// Namespaces that src names in a using but takes nothing from.
namespace Extensions { }
namespace Extensions.Reactive { }
namespace UI { }
namespace MobiusNetwork.API { }
