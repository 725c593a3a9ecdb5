// Stand-in for the App42 cloud SDK: only its three namespaces, which MainMenuController imports and uses nothing from.
namespace com.shephertz.app42.paas.sdk.csharp { internal class Placeholder { } }
namespace com.shephertz.app42.paas.sdk.csharp.social { internal class Placeholder { } }
namespace com.shephertz.app42.paas.sdk.csharp.storage { internal class Placeholder { } }
