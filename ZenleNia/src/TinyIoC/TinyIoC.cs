/*
 * Provides a minimal dependency container and its helpers. TinyIoCContainer keeps a map from a
 * service type to a factory delegate, held in SafeDictionary so that registration and lookup may
 * run on different threads. Register stores either a fixed instance or a lazily built singleton.
 * Resolve looks up the factory and calls it, and BuildUp fills null reference-type properties from
 * the same map. A failure to find or run a factory surfaces as TinyIoCResolutionException, while
 * AssemblyExtensions stands apart and returns the loadable types of an assembly.
 */
#pragma warning disable 1591 // Disable missing XML comment warnings

namespace TinyIoC
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Threading;

    #endregion

    #region SafeDictionary

    /// <summary>
    /// Wraps a Dictionary in a ReaderWriterLockSlim: lookups and the key snapshot take the shared
    /// read lock, and every change takes the exclusive write lock. The lock is created without
    /// recursion support, so a value's Dispose, which runs while the write lock is held, must not
    /// call back into this dictionary.
    /// </summary>
    public class SafeDictionary<TKey, TValue> : IDisposable
    {
        private readonly ReaderWriterLockSlim _padlock = new ReaderWriterLockSlim();
        private readonly Dictionary<TKey, TValue> _Dictionary = new Dictionary<TKey, TValue>();

        public bool TryGetValue(TKey key, out TValue value)
        {
            _padlock.EnterReadLock();
            try
            {
                return _Dictionary.TryGetValue(key, out value);
            }
            finally
            {
                _padlock.ExitReadLock();
            }
        }

        /// <summary>
        /// The indexer only has a setter, so reads go through TryGetValue. Overwriting a key first
        /// disposes the old value if it implements IDisposable. The container stores Func
        /// delegates, which are not disposable, so nothing is disposed there.
        /// </summary>
        public TValue this[TKey key]
        {
            set
            {
                _padlock.EnterWriteLock();
                try
                {
                    TValue current;
                    if (_Dictionary.TryGetValue(key, out current))
                    {
                        var disposable = current as IDisposable;
                        disposable?.Dispose();
                    }

                    _Dictionary[key] = value;
                }
                finally
                {
                    _padlock.ExitWriteLock();
                }
            }
        }

        public bool Remove(TKey key)
        {
            _padlock.EnterWriteLock();
            try
            {
                return _Dictionary.Remove(key);
            }
            finally
            {
                _padlock.ExitWriteLock();
            }
        }

        public void Clear()
        {
            _padlock.EnterWriteLock();
            try
            {
                _Dictionary.Clear();
            }
            finally
            {
                _padlock.ExitWriteLock();
            }
        }

        /// <summary>
        /// The keys are copied into a new list while the read lock is held, so the caller can
        /// enumerate them after release; later changes do not appear in the copy.
        /// </summary>
        public IEnumerable<TKey> Keys
        {
            get
            {
                _padlock.EnterReadLock();
                try
                {
                    return new List<TKey>(_Dictionary.Keys);
                }
                finally
                {
                    _padlock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Disposes every IDisposable value under the write lock, but the entries stay in the
        /// dictionary afterward.
        /// </summary>
        public void Dispose()
        {
            _padlock.EnterWriteLock();
            try
            {
                foreach (var item in _Dictionary.Values.Where(item => item is IDisposable).Select(item => item as IDisposable))
                {
                    item.Dispose();
                }
            }
            finally
            {
                _padlock.ExitWriteLock();
            }

            GC.SuppressFinalize(this);
        }
    }

    #endregion

    /// <summary>
    /// Reads all the assembly's exported types, and gracefully handles failures by ignoring the types that caused issues to load
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Returns all types if loading succeeds and an empty array on FileNotFoundException or
        /// NotSupportedException. On ReflectionTypeLoadException it returns the Types array with
        /// its null slots removed, since those slots mark the types that failed to load. Any other
        /// exception propagates.
        /// </summary>
        public static Type[] SafeGetTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (FileNotFoundException)
            {
                return new Type[] { };
            }
            catch (NotSupportedException)
            {
                return new Type[] { };
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }


    /// <summary>
    /// Resolution error exception.  Thrown when resolution failed for whatever reason.
    /// </summary>
    public class TinyIoCResolutionException : Exception
    {
        /// <summary>
        /// The type's FullName fills the placeholder, giving a message such as "Unable to resolve
        /// type: System.String".
        /// </summary>
        private const string ERROR_TEXT = "Unable to resolve type: {0}";

        public TinyIoCResolutionException(Type type)
            : base(string.Format(ERROR_TEXT, type.FullName))
        {
        }

        public TinyIoCResolutionException(Type type, Exception innerException)
            : base(string.Format(ERROR_TEXT, type.FullName), innerException)
        {
        }
    }

    /// <summary>
    /// The container: each registered type maps to the factory that gives its instance.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        /// <summary>
        /// Keyed by the service type given at registration, not the implementation type.
        /// Registering the same key again replaces the earlier factory.
        /// </summary>
        private readonly SafeDictionary<Type, Func<object>> _RegisteredTypes = new SafeDictionary<Type, Func<object>>();

        /// <summary>
        /// One shared instance created at static initialisation; configuration code elsewhere
        /// resolves through Current.
        /// </summary>
        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        /// <summary>
        /// Registers the instance; a later registration of the same type replaces it.
        /// </summary>
        public void Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            // The lambda captures the given reference, so every Resolve returns that same object.
            // If null is registered, Resolve returns null rather than throwing.
            _RegisteredTypes[typeof(RegisterType)] = () => instance;
        }

        /// <summary>
        /// Registers RegisterImplementation as a singleton, built on first resolution.
        /// </summary>
        public void Register<RegisterType, RegisterImplementation>()
            where RegisterType : class
            where RegisterImplementation : class, RegisterType, new()
        {
            // Lazy built from only a factory uses the ExecutionAndPublication mode, so concurrent
            // first resolutions construct one instance. If the constructor throws, that exception
            // is cached and every later Resolve surfaces it again, wrapped. Only RegisterType is
            // mapped, so resolving RegisterImplementation by itself fails unless it is registered
            // too.
            var instance = new Lazy<RegisterImplementation>(() => new RegisterImplementation());
            _RegisteredTypes[typeof(RegisterType)] = () => instance.Value;
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            return (ResolveType)Resolve(typeof(ResolveType));
        }

        /// <summary>
        /// A missing key throws without an inner exception. An exception from the factory is
        /// wrapped with the requested type in the message, and this includes a nested
        /// TinyIoCResolutionException, which gets wrapped again.
        /// </summary>
        private object Resolve(Type type)
        {
            Func<object> factory;
            if (!_RegisteredTypes.TryGetValue(type, out factory))
            {
                throw new TinyIoCResolutionException(type);
            }

            try
            {
                return factory();
            }
            catch (Exception e)
            {
                throw new TinyIoCResolutionException(type, e);
            }
        }

        /// <summary>
        /// Fills every public settable property of input that is still null and whose type is
        /// registered.
        /// </summary>
        public void BuildUp(object input)
        {
            // CanWrite is also true for a private setter, and GetSetMethod() returns only a public
            // setter, so the second test limits this to publicly settable properties. Value-type
            // properties are skipped because they are never null.
            var properties = input.GetType().GetProperties()
                .Where(property => property.CanWrite && property.GetSetMethod() != null && !property.PropertyType.IsValueType());

            foreach (var property in properties)
            {
                Func<object> factory;
                // The && checks registration first, so the getter of an unregistered property is
                // never called. Properties that already hold a value keep it.
                if (_RegisteredTypes.TryGetValue(property.PropertyType, out factory) && property.GetValue(input, null) == null)
                {
                    // If Resolve throws, the exception leaves BuildUp, and properties assigned
                    // earlier in the loop stay set.
                    property.SetValue(input, Resolve(property.PropertyType), null);
                }
            }
        }
    }
}
