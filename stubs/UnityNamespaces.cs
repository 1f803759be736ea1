// Stand-in for Unity's UnityEngine.UI and UnityEngine.SceneManagement: the scripts only name them in
// `using`, so they stay empty. An empty namespace reaches no other assembly, so
// src/Assembly-CSharp.csproj compiles this file in too.
namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }
