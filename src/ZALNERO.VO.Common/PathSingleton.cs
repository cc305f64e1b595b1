/*
 * Holds one process-wide path in a static field: constructing with a string sets it, and the
 * lazily created Instance reads it back.
 */
namespace ZALNERO.VO.Common {
  public class PathSingleton {
    static PathSingleton instance = null;
    static string path;

    PathSingleton() {
    }
    public PathSingleton(string stringPath) {
      // Every new object overwrites the shared path, though Instance is a separate object.
      path = stringPath;
    }

    public static PathSingleton Instance {
      get {
        if (instance == null) {
          instance = new PathSingleton();
        }
        return instance;
      }
    }

    public string Path {
      get { return path; }
    }
  }
}
