/*
 * Maps each type to a table from field name to FieldInfo, built once by reflection and kept in a
 * static dictionary guarded by a lock. Lookup fills the cache on a miss, and RemoveCache and Clear
 * drop entries so that the next Lookup rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MsgPack
{
	public static class ReflectionCache
	{
		static Dictionary<Type, ReflectionCacheEntry> _cache = new Dictionary<Type, ReflectionCacheEntry>();

		public static ReflectionCacheEntry Lookup(Type type)
		{
			ReflectionCacheEntry entry;
			lock (_cache)
			{
				if (_cache.TryGetValue(type, out entry))
					return entry;
			}

			// Built outside the lock, so two threads that miss at once may each build one, and the
			// later store replaces the earlier.
			entry = new ReflectionCacheEntry(type);
			lock (_cache)
			{
				_cache[type] = entry;
			}
			return entry;
		}

		public static void RemoveCache(Type type)
		{
			lock (_cache)
			{
				_cache.Remove(type);
			}
		}

		public static void Clear()
		{
			lock (_cache)
			{
				_cache.Clear();
			}
		}
	}

	public class ReflectionCacheEntry
	{
		public IDictionary<string, FieldInfo> FieldMap
		{
			get;
			private set;
		}

		private const BindingFlags FieldBindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetField | BindingFlags.SetField;

		public ReflectionCacheEntry ( Type t )
		{
			var fields = t.GetFields(FieldBindingFlags);

			IDictionary<string,FieldInfo> fieldMap = new Dictionary<string, FieldInfo>( fields.Length );
			for ( int i = 0; i < fields.Length; i++ )
			{
				var field = fields[ i ];
				var fieldName = field.Name;

				// remove "<>k__BackingField" from name
				if( fieldName[ 0 ] == '<' )
				{
					int closeIndex;
					// Auto-property backing fields are named like <Name>k__BackingField, so the
					// text between the brackets becomes the key. A '>' at index 1, meaning an
					// empty name, keeps the raw name.
					if( ( closeIndex = fieldName.IndexOf( '>' ) ) > 1 )
					{
						fieldName = fieldName.Substring( 1, closeIndex - 1 );
					}
				}

				fieldMap[ fieldName ] = field;
			}

			this.FieldMap = fieldMap;
		}
	}
}
