// Replacement for VContainer (a dependency injection library that NuGet doesn't serve), written from its
// callers here: registrations, [Inject] fields and methods, scopes with parents, and injected instantiation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace VContainer
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class InjectAttribute : Attribute { }

    public enum Lifetime { Transient, Singleton, Scoped }

    public interface IContainerBuilder
    {
        void Register<T>(Lifetime lifetime);
        void RegisterInstance<T>(T instance);
    }

    public interface IObjectResolver
    {
        object Resolve(Type type);
        void Inject(object instance);
    }

    /// <summary>Resolves what its scope registered, itself as IObjectResolver, and the rest from its parent.</summary>
    public class ScopedContainer : IContainerBuilder, IObjectResolver
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        readonly IObjectResolver parent;
        readonly Dictionary<Type, Func<object>> registrations = new Dictionary<Type, Func<object>>();

        public ScopedContainer(IObjectResolver parent) { this.parent = parent; }

        /// <summary>Built on first resolve with its [Inject] members filled; a Singleton once per container.</summary>
        public void Register<T>(Lifetime lifetime)
        {
            object single = null;
            // Scoped behaves as Singleton here: a child scope resolving it gets this container's
            // one instance, where VContainer gives each child scope its own.
            registrations[typeof(T)] = () => lifetime == Lifetime.Transient ? Create() : single ??= Create();
            object Create()
            {
                // Only a parameterless constructor is called here, public or not; VContainer
                // instead chooses a constructor and injects its parameters.
                var instance = Activator.CreateInstance(typeof(T), true);
                Inject(instance);
                return instance;
            }
        }

        public void RegisterInstance<T>(T instance) => registrations[typeof(T)] = () => instance;

        /// <summary>
        /// An unregistered type throws InvalidOperationException here, not VContainer's
        /// VContainerException.
        /// </summary>
        public object Resolve(Type type) =>
            type == typeof(IObjectResolver) ? this
            : registrations.TryGetValue(type, out var make) ? make()
            : parent?.Resolve(type) ?? throw new InvalidOperationException("No registration of type " + type);

        public void Inject(object instance)
        {
            for (var type = instance.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttribute))))
                    field.SetValue(instance, Resolve(field.FieldType));
                foreach (var method in type.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute))))
                    method.Invoke(instance, method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            }
        }
    }
}

namespace VContainer.Unity
{
    /// <summary>Awake builds its container through Configure, with the oldest other live scope as parent.</summary>
    [DefaultExecutionOrder(-5000)]
    public class LifetimeScope : MonoBehaviour
    {
        static readonly List<LifetimeScope> scopes = new List<LifetimeScope>();
        public List<GameObject> autoInjectGameObjects;
        public IObjectResolver Container { get; private set; }

        protected virtual void Awake()
        {
            scopes.RemoveAll(scope => scope == null);
            var container = new ScopedContainer(scopes.FirstOrDefault()?.Container);
            scopes.Add(this);
            Configure(container);
            Container = container;
            foreach (var gameObject in autoInjectGameObjects) container.InjectGameObject(gameObject);
        }

        protected virtual void Configure(IContainerBuilder builder) { }

        protected virtual void OnDestroy() => scopes.Remove(this);
    }

    public static class ObjectResolverUnityExtensions
    {
        public static void InjectGameObject(this IObjectResolver resolver, GameObject gameObject)
        {
            foreach (var component in gameObject.GetComponentsInChildren<Component>(true)) resolver.Inject(component);
        }

        /// <summary>The clone is made inactive, injected, then activated as the prefab was.</summary>
        public static GameObject Instantiate(this IObjectResolver resolver, GameObject prefab, Transform parent, bool worldPositionStays = false)
        {
            var wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            var instance = UnityEngine.Object.Instantiate(prefab, parent, worldPositionStays);
            prefab.SetActive(wasActive);
            resolver.InjectGameObject(instance);
            instance.SetActive(wasActive);
            return instance;
        }
    }
}
