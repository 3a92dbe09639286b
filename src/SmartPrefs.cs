using UnityEngine;
using System;
using System.Linq;
using System.Reflection;


#region *** Describe the purpose of this file here ***
/** 
Module/Class Name:SmartPrefs

Descritpion:
The goal is to set & restore different data types easily (strings, ints, bools, float, arrays, enum, reailtime objects)
*/                             
#endregion




// use [SmartPrefs.something] to be seriaizable
[UnityEngine.ExecuteInEditMode]
public class SmartPrefs : MonoBehaviour {

    #region *** Class implementation ***

    // ----------------------------------------------------------------- constants

    private const string LENGTH_SUFFIX = "_length";
   



    // -----------------------------------------------------------------


    #region *** Class constructors ***


    public SmartPrefs() {
        // ----------------------------------------------------- Implementation
    }

    #endregion


    // ----------------------------------------------------------------- static

    #region *** Static public functiosn ***

    // ................................................................... set/get - Structs

    // used to flag things to be stored in prefrences
    [System.AttributeUsageAttribute(System.AttributeTargets.Struct | System.AttributeTargets.Class, AllowMultiple = true)]
    public class   Serializable  : System.Attribute     
    { public double version;  public Serializable()  {  version = 1;   }			public string   GetName()  {  return "PPable";     }    };
    public class Id : System.Attribute
    { public double version; public Id() { version = 1; } public string GetName() { return "Id"; } };
    public enum  tenum{eva, evb, evc};
    [System.Serializable]
    [SmartPrefs.Serializable]   
    public struct test { public int i ; public string s; public bool b; public static int si = -1;  }
    [System.Serializable]
    [SmartPrefs.Serializable]
    public class TestArray
    {
        public int e;
    }
    public TestArray ta;

    static int setStructRecursionCount = 0;

    // writes what GetStruct<T> reads: arrays through SetArray<T>, else every public instance field under key + "_" + field name
    public static void SetStruct<T>(string key, T data) {
        Type typeofT = typeof(T);

        if (typeofT.IsArray) {
            MethodInfo setArrayMethod = typeof(SmartPrefs).GetMethod("SetArray");
            setArrayMethod.MakeGenericMethod(typeofT.GetElementType()).Invoke(null, new object[] { key, data });
            return;
        }
        foreach (FieldInfo field in typeofT.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            object value = field.GetValue(data);
            Type type = field.FieldType;

            // enums are kept as their underlying type, as GetValue reads them
            if (type.IsEnum) {
                type = Enum.GetUnderlyingType(type);
                value = Convert.ChangeType(value, type);
            }
            SetValue(type, key + "_" + field.Name, value);
        }
    }

    // reads one type of element at a timem dynamically calls GetStruct<T>  GetList<T>,  or GetInt, GetBool, GetFloat,  
    public static T GetStruct<T>(string key) {
        object instanceOfT;
        Type typeofT = typeof(T);
       
        // assure array support
        if (typeofT.IsArray)
        {
            
            // main thing is to get the size
            Type elementType = typeofT.GetElementType();
            if (elementType == null)
            {

                throw new ArgumentException("elementType not found for " + typeofT);
            }
            // create arrayr instance
            int size = PlayerPrefs.GetInt(elementType + key + LENGTH_SUFFIX);
            
             // GetArray is looked up by name because the element type is only known at run time;
             // renaming GetArray breaks this lookup.
             MethodInfo getArrayMethod = typeof(SmartPrefs).GetMethod("GetArray");
             MethodInfo getArrayMethodGeneric = getArrayMethod.MakeGenericMethod(elementType);
             
              // GetArray reads its own length entry, so the size read above is not passed on.
              instanceOfT = getArrayMethodGeneric.Invoke(null, new string[] { key });
        }
        else {
            // Needs a parameterless constructor or a value type; otherwise Activator throws.
            instanceOfT = Activator.CreateInstance(typeofT);

            // do a getting operation for every field in custom class
            foreach (FieldInfo field in typeofT.GetFields (BindingFlags.Public | BindingFlags.Instance)) {

                // Nested keys chain field names, e.g. key "settings" and field "automaticLock"
                // give "settings_automaticLock", and a field inside that adds another "_name".
                string fieldKey = key + "_" + field.Name;   // "settings_automaticLock"
            


                // Every public instance field is read, so adding, removing or renaming a field
                // changes which keys are used and old saved values stop being found.
                field.SetValue(instanceOfT, GetValue(field.FieldType, fieldKey));

            }
        }

        // Stays the type's default instance when nothing was stored; a missing int field reads as
        // -1, not 0.
        return (T)instanceOfT;
    }
    /// <summary>
    /// changes the types after circular reference loop break
    /// </summary>
    /// <param name="type"></param>
    /// <param name="fieldKey"></param>
    /// <param name="value"></param>
    static void SetValue(Type type, string fieldKey,  object value)
    {
        // we could use a map to relay down the calls but invokes are cheap as log as the callstack is small
        if (type == typeof(int)) { PlayerPrefs.SetInt(fieldKey, (int)value); }
        else if (type == typeof(long)) {
            // PlayerPrefs holds no 64-bit integer, so a long is kept as decimal text and GetValue
            // parses it back.
            PlayerPrefs.SetString(fieldKey, ((long)value).ToString());


        }
        else if (type == typeof(bool)) { PlayerPrefs.SetInt(fieldKey, (((bool)value) ? 1 : 0)); }
        else if (type == typeof(string)) { PlayerPrefs.SetString(fieldKey, (string)value); }
        else if (type == typeof(float)) { PlayerPrefs.SetFloat(fieldKey,  (float)value); }
        else if (type == typeof(bool[])) { SetBoolArray(fieldKey, (bool[])value); }
        else if (type == typeof(byte[])) { if (value != null)SetIntArray(fieldKey, (byte[])value); }
        // int[], bool[], float, byte[], int, string, bool, enum

        else if (type == typeof(short[])) { SetIntArray(fieldKey, (short[])value); }
        else if (type == typeof(int[])) { SetIntArray(fieldKey, (int[])value); }
        else
        {


            // struct arrays shoudl all generically be condensed into appropriet typed arrays, with their lenghts properly serialized
            // cast to T[]
            if (type.IsArray)
            {
                // SetArray is found by name, so renaming it breaks nested array fields.
                MethodInfo arraySetterMethod = typeof(SmartPrefs).GetMethod("SetArray");
                MethodInfo arraySetterMethodGeneric = arraySetterMethod.MakeGenericMethod(type.GetElementType());
                
                arraySetterMethodGeneric.Invoke(null, new object[] { fieldKey, value });

            }

            // class structure setter
            else if (!type.IsPrimitive)
            {
                // call our method
                MethodInfo structSetterMethod = typeof(SmartPrefs).GetMethod("SetStruct");
                // Any non-primitive type without its own branch, string arrays included, goes to
                // SetStruct.
                MethodInfo structSetterMethodGeneric = structSetterMethod.MakeGenericMethod(type);
                structSetterMethodGeneric.Invoke(null, new object[] { fieldKey, value });
            }

        }
    }

    /// <summary>
    /// changes the types after circular reference loop break
    /// </summary>
    /// <param name="type"></param>
    /// <param name="fieldKey"></param>
    /// <param name="value"></param>
    static object GetValue(Type type, string fieldKey) {
        object returnValue;
        Type origType = type;

        // An enum is read as its underlying type and turned back into the enum at the end, so one
        // int key serves every int-based enum.
        if (type.IsEnum)
            type = Enum.GetUnderlyingType(type);

        // we could use a map to relay down the calls but invokes are cheap as log as the callstack is small
        if (type == typeof(int)) { returnValue = PlayerPrefs.GetInt(fieldKey, -1); }
        else if (type == typeof(long)) { returnValue = long.Parse(PlayerPrefs.GetString(fieldKey, "0")); } // we use string for 64 bit numbers
        else if (type == typeof(bool)) { returnValue = PlayerPrefs.GetInt(fieldKey) == 0 ? false : true; }
        else if (type == typeof(string)) { returnValue = PlayerPrefs.GetString(fieldKey); }
        else if (type == typeof(float)) { returnValue = PlayerPrefs.GetFloat(fieldKey); }
        else if (type == typeof(bool[])) { returnValue = GetBoolArray<bool>(fieldKey); }
        else if (type == typeof(byte[])) { returnValue = GetIntArray<byte>(fieldKey); }
        // int[], bool[], float, byte[], int, string, bool, enum

        else if (type == typeof(short[])) { returnValue = GetIntArray<short>(fieldKey); }
        else if (type == typeof(int[])) { returnValue = GetIntArray<int>(fieldKey); }
        else if (type == typeof(string[])) { returnValue = GetStringArray<string>(fieldKey); }


        // only some arrays brach from here through custom code to returnValue = struct[]     

        else
        {
            // === array getter
            if (type.IsArray)
            {

                MethodInfo getArrayMethod = typeof(SmartPrefs).GetMethod("GetArray");
                MethodInfo getArrayMethodGeneric = getArrayMethod.MakeGenericMethod(type.GetElementType());

                // Gives the key only; GetArray prefixes the element type itself.
                returnValue = getArrayMethodGeneric.Invoke(null, new string[] { fieldKey });
            }
            // class structure getter
            else if (!type.IsPrimitive) {

                MethodInfo structGetterMethod = typeof(SmartPrefs).GetMethod("GetStruct");
                MethodInfo structGetterMethodGeneric = structGetterMethod.MakeGenericMethod(type);
                // GetStruct is looked up by name and recurses into nested fields, so a type that
                // contains itself recurses without end.
                returnValue = structGetterMethodGeneric.Invoke(null, new string[] { fieldKey });
            }
            else if (!type.IsValueType && !type.IsPrimitive) {
                Debug.Log("Field not processed: " + type);

                returnValue = null;

            }

            else
            {
                Debug.Log("Field not processed: " + type);

                returnValue = null;
            }
           
        }
        // Only runs on a value, so an unhandled enum base type stays null.
        if (origType.IsEnum && returnValue != null) returnValue = Enum.ToObject(origType, returnValue);


        return returnValue;
    }



    // just calls set list
    public static void SetArray<T>(string key, T[] data) {

        // Null is stored as an empty array, so reading it back gives a zero-length array, not
        // null.
        if (data == null)
            data = Array.CreateInstance(typeof(T), 0) as T[];

        Type type = typeof(T);



        int size = data.Length;
        // Keys start with the element type's full name, e.g. "System.Int32" + "scores" +
        // "_length"; renaming or moving that type orphans the saved data.
        PlayerPrefs.SetInt(type + key + LENGTH_SUFFIX, size);





        // non custom class structure
        if (type == typeof(int)) { SetIntArray(key, data);  } // this is usefull for enums!
        else if (type == typeof(long))  { SetIntArray(key, data); } // 64 bit is also supported
        else if (type == typeof(bool))  { SetBoolArray(key, data); }
        else if (type == typeof(string)){ SetStringArray(key, data); }



        // statick structure setter
        else if (!type.IsPrimitive) {


            // Each element key is the type name, key and index, e.g. "SmartPrefs+TestArrayta[0]",
            // and GetArray builds the same form.
            for (int i = 0; i < size; i++) {

                // call our method
                SetStruct(type + key + "[" + i + "]", data[i]);
            }
        }
        else
        {
            throw new ArgumentException("Array not implemented: " + type);
        }
    }

    // reads one type of element at a timem dynamically calls GetStruct<T>  GetList<T>,  or GetInt, GetBool, GetFloat,  
    public static T[] GetArray<T>(string key) {

        Type type = typeof(T);



        // The branches must mirror SetArray so both sides use the same keys.
        if (type == typeof(int)) { return GetIntArray<T>(key); }
        if (type == typeof(long)) { return GetIntArray<T>(key);  }
        if (type == typeof(bool))  { return  GetBoolArray<T>(key); }
        if (type == typeof(string))  { return GetStringArray<T>(key); }


     
        // statick structure getter
        if (!type.IsPrimitive) {

            // get array Length
            int size = PlayerPrefs.GetInt(type + key + LENGTH_SUFFIX);

            // create ans array
            Array data = Array.CreateInstance(type, size);
         

            for (int i = 0; i < size; i++) {

               
                data.SetValue(GetStruct<T>(type + key + "[" + i + "]"), i);
            }

            // The array was created with element type T, so it is already a T[].
            return (T[])Convert.ChangeType(data, typeof(T[]));
        }
        else
        {
            throw new ArgumentException("Array not implemented: " + type);
        }
    }



    


    // just calls set list
    static void SetStructArray(Type type, string key, object[] array) {

        // Unlike SetArray, element keys here carry no type prefix, only the length key does.
        MethodInfo structSetterMethod = typeof(SmartPrefs).GetMethod("SetStruct");
        MethodInfo structSetterMethodGeneric = structSetterMethod.MakeGenericMethod(type);


        int size = array.Length;
        PlayerPrefs.SetInt(type + key + LENGTH_SUFFIX, size);



 

        for (int i = 0; i < size; i++) {
            structSetterMethodGeneric.Invoke(null, new object[] { key + "[" + i + "]", array[i] });
        }
    }

    // reads one type of element at a timem dynamically calls GetStruct<T>  GetList<T>,  or GetInt, GetBool, GetFloat,  
    static bool[] GetStructArray(Type type, string key) {


        MethodInfo structGetterMethod = typeof(SmartPrefs).GetMethod("GetStruct");
        MethodInfo structGetterMethodGeneric = structGetterMethod.MakeGenericMethod(type);



        // get array Length
        int size = PlayerPrefs.GetInt(type + key + LENGTH_SUFFIX);

        // create ans array
        Array array = Array.CreateInstance(type, size);

        for (int i = 0; i < size; i++) {


            array.SetValue(structGetterMethodGeneric.Invoke(null, new object[] { key + "[" + i + "]" }), i);
        }

        // The struct elements read above are dropped; the result comes from int entries under the
        // same key.
        return (GetIntArray<int>(key).Select(i => i != 0)).ToArray();
    }


    // ................................................................... set/get - literals.... cast to its base type and store as intergers

    static void SetBoolArray<T>(string fieldKey, T[] value)
    {
        // Bools go through Convert.ToInt32, so true is stored as 1 and false as 0.
        SetIntArray(fieldKey, value);     
    }
    static T[] GetBoolArray<T>(string fieldKey)
    {
        // Reads the Boolean keys SetBoolArray writes; any nonzero stored value reads back as true.
        var storedBools = GetIntArray<bool>(fieldKey);
        Type type = typeof(T);
        var returnValue = (from b in storedBools select (T)Convert.ChangeType(b, type)).ToArray();



        return returnValue;
    }

    public static void SetIntArray<T>(string key, T[] array)
    {

        int size = array.Length;
        Type type = typeof(T);
        // The length entry is written again even when SetArray already wrote it under the same
        // key.
        PlayerPrefs.SetInt(type + key + LENGTH_SUFFIX, size);

        for (int i = 0; i < array.Length; i++)
        {
            // Values must fit an int; wider ones throw OverflowException.
            int value = Convert.ToInt32(array[i]);

            PlayerPrefs.SetInt(type + key + "[" + i + "]", value);
        }
    }
    public static T[] GetIntArray<T>(string key)
    {
        Type type = typeof(T);

        // A missing length reads 0, giving an empty array.
        int size = PlayerPrefs.GetInt(type + key + LENGTH_SUFFIX);
        T[] array = new T[size];

        for (int i = 0; i < size ; i++) { 
            // The int is converted back to T; a value outside T's range, like 300 for byte, throws
            // OverflowException.
            int value = PlayerPrefs.GetInt(type + key + "[" + i + "]");


            // some hardcore cast is required
            array[i] = (T)Convert.ChangeType(value, type);


        }


        return array;
    }
    public static void SetStringArray<T>(string key, T[] array)
    {


        // step1: store the array
        Type type = typeof(T);
        int size = array.Length;
        PlayerPrefs.SetInt(type + key + LENGTH_SUFFIX, size);
        for (int i = 0; i < size; i++)
        {
            // A null element becomes null here, and then SetString receives null.
            string value = (string)Convert.ChangeType(array[i], typeof(string));
            PlayerPrefs.SetString(type + key + "[" + i + "]", value);
        }
    }
    public static T[] GetStringArray<T>(string key)
    {
        Type type = typeof(T);

        // step1: create array instance
        int size = PlayerPrefs.GetInt(type + key + LENGTH_SUFFIX);
        T[] array = new T[size];

        // step2: load array
        for (int i = 0; i < size; i++)
        {
            // A missing element reads as an empty string.
            string value = PlayerPrefs.GetString(type + key + "[" + i + "]");
            array[i] = (T)Convert.ChangeType(value, type);
        }

        return array;
    }



    #endregion





    // ----------------------------------------------------------------- public
    #endregion

    #region *** Unity Lifecycle ***

    public void Awake() {

        // Loads the saved field once when the component wakes, edit mode included.
        ta = GetStruct<TestArray>("ta") ;
    }

    public void Update() {
        // Writes every frame so the stored copy always follows the field.
        SetStruct<TestArray>("ta", ta);
    }

    #endregion

}
