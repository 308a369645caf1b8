// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass: there is no Android device here, so opening a Java class throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject(string className)
        {
            throw new PlatformNotSupportedException("No Android device: cannot use Java class " + className);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            throw new PlatformNotSupportedException("No Android device");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("No Android device");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("No Android device");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
