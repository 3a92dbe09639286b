/*
 * Gives each MonoBehaviour subclass a lazily found static Instance. On first access, or once
 * Unity's overloaded null check treats the cached object as destroyed, it searches loaded objects
 * of type T and takes the first. It logs a warning if there are several, and logs an error and
 * returns null if there are none.
 */
using UnityEngine;

public abstract class Singleton < T > : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if ( Singleton<T>._instance == null )
            {
                Object[] objs = FindObjectsOfType( typeof(T) );
                if( objs.Length == 1 )
                    Singleton<T>._instance = ( T ) objs [ 0 ];
                else if( objs.Length > 1 ) {
                    Debug.LogWarning( "There are more than one instances of " + typeof(T) + " in the scene. Using the first one '" + objs[0].name + "'." );
                    Singleton<T>._instance = ( T ) objs [ 0 ];
                }
                else if ( objs.Length <= 0 )
                    Debug.LogError( "An instance of " + typeof(T) + " is needed in the scene, but there is none." );

            }
            return Singleton<T>._instance;
        }
    }
}
