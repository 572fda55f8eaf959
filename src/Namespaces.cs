// Namespaces that the code imports and takes nothing from: the studio's shared modules, declared empty.
namespace CalsaNix.Settings { }
namespace CalsaNix.Shopping { }
namespace Balance { }
namespace BalanceHIM { }
namespace Core.Managers { }
namespace Location.Map.Types { }
namespace Chronometer { }
