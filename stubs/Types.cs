// A plain stand-in for the Unity engine, written for this project: its math, camera, physics,
// input, time and utility types, only as far as the scripts in src/ and the example use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public Vector3 normalized => this * (1 / MathF.Sqrt(Dot(this, this)));

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }
    }

    /// <summary>
    /// Kept as its Euler angles in degrees, each in [0, 360): for the pitches the scripts use (below
    /// 90) they are what the engine reads back. A vector is turned about z, then x, then y.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        internal Vector3 Rotate(Vector3 v) => Turn(Turn(Turn(v, 2, eulerAngles.z), 0, eulerAngles.x), 1, eulerAngles.y);

        internal Vector3 InverseRotate(Vector3 v) => Turn(Turn(Turn(v, 1, -eulerAngles.y), 0, -eulerAngles.x), 2, -eulerAngles.z);

        // Left-handed, as the engine is: +x pitches forward down, +y turns forward towards +x.
        static Vector3 Turn(Vector3 v, int axis, float degrees)
        {
            float c = MathF.Cos(degrees * MathF.PI / 180), s = MathF.Sin(degrees * MathF.PI / 180);
            switch (axis)
            {
                case 0: return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
                case 1: return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
                default: return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    /// <summary>A perspective camera at its transform, looking along +z before rotation.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 1280, pixelHeight = 720;

        float Aspect => (float)pixelWidth / pixelHeight;
        float TanHalf => MathF.Tan(fieldOfView * MathF.PI / 360);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3((2 * position.x / pixelWidth - 1) * TanHalf * Aspect, (2 * position.y / pixelHeight - 1) * TanHalf, 1);
            return new Ray { origin = transform.position, direction = transform.rotation.Rotate(local).normalized };
        }

        /// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.rotation.InverseRotate(position - transform.position);
            return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) * pixelWidth / 2, (local.y / (local.z * TanHalf) + 1) * pixelHeight / 2, local.z);
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active object whose collider the ray passes through.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            Vector3 unit = direction.normalized;
            foreach (GameObject gameObject in GameObject.all)
            {
                SphereCollider collider = gameObject.GetComponent<SphereCollider>();
                if (collider == null || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                Vector3 toCentre = gameObject.transform.position - origin;
                float along = Vector3.Dot(toCentre, unit);
                if (along > 0 && along < nearest && Vector3.Dot(toCentre, toCentre) - along * along <= collider.radius * collider.radius)
                {
                    nearest = along;
                    hitInfo.transform = gameObject.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Time
    {
        internal static float step;
        public static float timeScale = 1;
        public static float deltaTime => step * timeScale;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>True while the game runs; a test may clear it to stand for the editor's edit mode.</summary>
        public static bool isPlaying = true;

        /// <summary>A folder on this machine for saved data; a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return dataPath ??= Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game")).FullName; }
            set { dataPath = value; }
        }
    }

    /// <summary>
    /// Public fields in and out. Objects are made without running a constructor where they have no
    /// parameterless one, and malformed text throws ArgumentException, as the engine's does.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { MakeWithoutConstructor } }
        };

        static void MakeWithoutConstructor(JsonTypeInfo info)
        {
            if (info.Kind == JsonTypeInfoKind.Object && info.CreateObject == null)
            {
                info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(info.Type);
            }
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class TextAsset : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
