using System;
using System.Collections.Generic;

namespace GameSDK
{
    /// <summary>
    /// Holds the program's one instance of each module, created and initialised on first use.
    /// </summary>
    public static class SDKModulesManager
    {
        static readonly Dictionary<Type, ISDKModule> m_Modules = new Dictionary<Type, ISDKModule>();

        public static T GetSDKModule<T>() where T : ISDKModule, new()
        {
            if (!m_Modules.TryGetValue(typeof(T), out ISDKModule module))
            {
                module = new T();
                module.Init();
                m_Modules[typeof(T)] = module;
            }
            return (T)module;
        }
    }
}
