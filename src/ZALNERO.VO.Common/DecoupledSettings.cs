/*
 * Reports whether a marker file exists under the shared PathSingleton path, caching the answer
 * after the first check and treating any exception as disabled.
 */
using System.IO;

namespace ZALNERO.VO.Common {
  public static class DecoupledSettings {
    private static bool? enableEditFeatures = null;

    public static bool IsEditFeaturesEnabled() {
      if (enableEditFeatures == null) {
        try {
          // A null path returns false without caching, so later calls check again.
          if (PathSingleton.Instance.Path == null)
            return false;
          enableEditFeatures = File.Exists(PathSingleton.Instance.Path + "\\VO\\enableEditFeatures.txt");
        } catch {
          enableEditFeatures = false;
        }
      }

      return (bool) enableEditFeatures;
    }
  }
}
