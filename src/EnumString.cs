/*
 * Stores an enum value as its name string so Unity serializes it by name, and turns names back
 * into values through a name table built once per enum type. EnumString<T> treats the serialized
 * text as the source of truth and keeps an unserialized cache of the parsed value. Writing Text
 * clears that cache, and reading Value refills it from EnumTableCache<T>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class EnumStringBase {

    protected EnumStringBase() {
    }

    [SerializeField]
    string m_text = string.Empty;

    public virtual string Text {
        get {
            return m_text;
        }
        protected set {
            m_text = value;
        }
    }
}

[Serializable]
public class EnumString<T> : EnumStringBase where T : struct, IConvertible {

    /// <summary>
    /// Null until Value is first read or assigned, and again after each Text write, so a freshly
    /// deserialized instance parses its text lazily.
    /// </summary>
    Nullable<T> m_Cache = null;


    public static implicit operator T( EnumString<T> Obj ) {
        return Obj.Value;
    }

    public static Type Type {
        get {
            return typeof( T );
        }
    }

    public Nullable<T> Cache {
        get {
            return m_Cache;
        }
    }

    
    public EnumString() {
    }

    public EnumString( T value ) {
        Value = value;
    }


    public override string Text {
        get {
            return base.Text;
        }
        protected set {
            base.Text = value;
            m_Cache = null;
        }
    }

    public T Value {
        get {
            // An unknown or empty name yields default(T), and that default is cached, so later
            // reads skip the lookup until Text changes.
            return ( m_Cache ?? ( m_Cache = ParseOrDefault( Text ) ) ).Value;
        }
        set {
            // Order matters: the Text setter clears the cache, so the cache is assigned afterwards
            // to keep the known value.
            Text = value.ToString();
            m_Cache = value;
        }
    }
    

    public static bool IsDefined( string text ) {
        return EnumTableCache<T>.IsDefined( text );
    }

    public static T ParseOrDefault( string name ) {
        return EnumTableCache<T>.ParseOrDefault( name );
    }

    public static Nullable<T> ParseOrNull( string name ) {
        return EnumTableCache<T>.ParseOrNull( name );
    }
}

public static class EnumTableCache<T> where T : struct, IConvertible {
    static bool m_Initialized = false;
    static Dictionary<string, T> m_Table;

    public static int Count {
        get {
            Init();
            return m_Table.Count;
        }
    }

    public static T GetValue( string name ) {
        if( !m_Initialized )
            Init();

        // Throws KeyNotFoundException for a name that is not an exact, case-sensitive enum name,
        // unlike the ParseOr methods.
        return m_Table[ name ];
    }

    public static T ParseOrDefault( string name ) {
        if( !m_Initialized )
            Init();

        T value;
        m_Table.TryGetValue( name, out value );

        return value;
    }
    public static Nullable<T> ParseOrNull( string name ) {
        if( !m_Initialized )
            Init();

        T value;
        if( m_Table.TryGetValue( name, out value ) ) {
            return value;
        } else {
            return null;
        }
    }

    public static bool IsDefined( string name ) {
        if( !m_Initialized )
            Init();

        return m_Table.ContainsKey( name );
    }

    public static void Init() {
        if( m_Initialized )
            return;

        var type = typeof( T );

        // For a non-enum T no table is built and the flag stays false, so every later call enters
        // Init again.
        if( !type.IsEnum )
            return;

        var values = Enum.GetValues( type );
        m_Table = new Dictionary<string, T>( values.Length );

        foreach( T elem in values ) {
            var name = elem.ToString();
            m_Table.Add( name, elem );
        }
        m_Initialized = true;
    }
}
