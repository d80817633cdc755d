/*
 * Lists nine target platforms as an int-backed enum with implicit values from 0 (linux_x64) to 8
 * (wasm). Declaration order fixes each value, so reordering changes stored numbers.
 */
using Is3.Islemler;
using Is3.Tipler;
using System.Collections.Concurrent;

namespace Is3.Tipler
{
    public enum enPlatform { linux_x64
                            ,linux_arm64
                            ,macos_x64
                            ,macos_arm64
                            ,win_x64
                            ,win_arm64
                            ,android
                            ,ios
                            ,wasm
                           }
}
