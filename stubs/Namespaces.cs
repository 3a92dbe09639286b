// Stand-in for outside namespaces that src names in a using directive and takes nothing from (GameSpace, Singletons,
// BitStrap, InfimaGames, ArabicSupport from third-party assets; UnityEngine.SocialPlatforms and UnityEngine.Assertions
// from the engine): empty, so the directives compile.
namespace GameSpace { }
namespace Singletons { }
namespace BitStrap { }
namespace InfimaGames { }
namespace ArabicSupport { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Assertions { }
