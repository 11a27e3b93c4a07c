/*
 * Maps each WebRequestType to one shared module instance found by reflection. The first
 * GetRequestModule call scans IRequestModule's assembly for concrete implementing classes, builds
 * each through its parameterless constructor and keys it by its RequestType. Later calls reuse
 * that dictionary, so every caller gets the same object and sees the Parameter an earlier caller
 * left on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetServer
{
    static class ModuleReflector
    {
        private static Dictionary<WebRequestType, IRequestModule> dicModule = null;

        /// <summary>
        ///   返回指定类型对应接口数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public static T GetRequestModule<T>(WebRequestType type) where T : IRequestModule
        {
            if (dicModule == null)
            {
                dicModule = GetModules();
            }
            
            // A type with no module throws KeyNotFoundException; a module lacking interface T
            // yields default, which is null for an interface T.
            IRequestModule module = dicModule[type];
            if (module.GetType().GetInterfaces().Contains(typeof(T)))//有指定接口
            {
                return (T)module;
            }

            return default(T);
        }



        private static Dictionary<WebRequestType, IRequestModule> GetModules()
        {
            Dictionary<WebRequestType, IRequestModule> dicResult = new Dictionary<WebRequestType,IRequestModule>();
            Func<Type, IRequestModule> fun = p => p.GetConstructor(Type.EmptyTypes).Invoke(null) as IRequestModule;

            foreach (IRequestModule module in GetAllTypeWithInterface<IRequestModule>().Select(fun))
            {
                dicResult.Add(module.RequestType, module);
            }
            return dicResult;
        }

        private static IEnumerable<Type> GetAllTypeWithInterface<TInterface>()
        {
            Type iType = typeof(TInterface);
            var asm = iType.Assembly;
            foreach (var devClass in asm.GetTypes().Where(p => p.IsClass && !p.IsAbstract && p.GetInterfaces().Contains(iType)))
                yield return devClass;
        }

    }
}
