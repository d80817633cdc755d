/*
 * Turns an SVG transform attribute into a single Avalonia Matrix. A regex picks out each
 * name(args) group in turn, and the arguments are parsed as invariant-culture numbers. Each group
 * becomes a matrix that is folded into the running result. A blank string, or one without
 * recognisable groups, gives the identity matrix.
 */
using System.Globalization;
using System.Text.RegularExpressions;

using Avalonia;
using System;

namespace AvaCommon.SVG
{
    public static class SvgTransformParser
    {
        /// <summary>
        /// The name is word characters and the arguments run up to the next closing parenthesis.
        /// Empty parentheses do not match, and text outside groups is ignored.
        /// </summary>
        private static readonly Regex FuncRegex = new(@"(?<func>\w+)\s*\((?<args>[^)]+)\)", RegexOptions.Compiled);

        public static Avalonia.Matrix Parse(string transformStr)
        {
            if (string.IsNullOrWhiteSpace(transformStr))
                return Avalonia.Matrix.Identity;

            var result = Avalonia.Matrix.Identity;

            foreach (Match match in FuncRegex.Matches(transformStr))
            {
                var func = match.Groups["func"].Value.ToLowerInvariant();
                var argsString = match.Groups["args"].Value;
                // Commas, spaces or both may separate arguments, since empty pieces are dropped.
                // An argument that fails to parse stays 0 in nums, so "translate(a,5)" acts as
                // translate(0,5).
                var parts = argsString.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var nums = new double[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    if (double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out double val))
                        nums[i] = val;
                }

                // Unknown names, and calls with too few arguments, leave current as identity, so
                // that group has no effect. Avalonia matrices act on row vectors, so in current *
                // result the new group is applied to a point before the earlier groups. For
                // "translate(10,20) scale(2)", the point (1,1) is scaled to (2,2) and then moved
                // to (12,22), the right-to-left order SVG uses.
                Avalonia.Matrix current = Avalonia.Matrix.Identity;

                switch (func)
                {
                    case "matrix":
                        // SVG's a b c d e f map in order onto Avalonia's M11 M12 M21 M22 M31 M32;
                        // any values beyond six are ignored.
                        if (nums.Length >= 6)
                            current = new Avalonia.Matrix(nums[0], nums[1], nums[2], nums[3], nums[4], nums[5]);
                        break;
                    case "translate":
                        if (nums.Length >= 1)
                        {
                            double tx = nums[0];
                            // A missing y offset is 0.
                            double ty = nums.Length > 1 ? nums[1] : 0.0;
                            current = Avalonia.Matrix.CreateTranslation(tx, ty);
                        }
                        break;
                    case "scale":
                        if (nums.Length >= 1)
                        {
                            double sx = nums[0];
                            // With one argument the scale is uniform: scale(2) gives sx = sy = 2.
                            double sy = nums.Length > 1 ? nums[1] : sx;
                            current = Avalonia.Matrix.CreateScale(sx, sy);
                        }
                        break;
                    case "rotate":
                        if (nums.Length >= 1)
                        {
                            // SVG angles are in degrees while CreateRotation takes radians, so 90
                            // becomes π/2. With exactly two arguments the second is ignored and
                            // the rotation is about the origin.
                            double angleRad = nums[0] * Math.PI / 180.0;
                            if (nums.Length >= 3)
                            {
                                double cx = nums[1];
                                double cy = nums[2];
                                // rotate around (cx, cy)
                                var translateToOrigin = Avalonia.Matrix.CreateTranslation(-cx, -cy);
                                var rotation = Avalonia.Matrix.CreateRotation(angleRad);
                                var translateBack = Avalonia.Matrix.CreateTranslation(cx, cy);
                                // Read left to right, the point is moved so that (cx, cy) sits at
                                // the origin, then rotated, then moved back, so the centre itself
                                // stays put.
                                current = translateToOrigin * rotation * translateBack;
                            }
                            else
                            {
                                current = Avalonia.Matrix.CreateRotation(angleRad);
                            }
                        }
                        break;
                    case "skewx":
                        if (nums.Length >= 1)
                        {
                            double angleRad = nums[0] * Math.PI / 180.0;
                            // skewX(45) gives tan = 1, so x' = x + y while y is unchanged.
                            double tanValue = Math.Tan(angleRad);
                            
                            // SVG skewX matrix:
                            // | 1   tanX  0 |
                            // | 0   1     0 |
                            // | 0   0     1 |
                            current = new Avalonia.Matrix(1.0, 0.0, tanValue, 1.0, 0.0, 0.0);
                        }
                        break;
                    case "skewy":
                        if (nums.Length >= 1)
                        {
                            double angleRad = nums[0] * Math.PI / 180.0;
                            // skewY(45) gives y' = y + x while x is unchanged.
                            double tanValue = Math.Tan(angleRad);
                            
                            // SVG skewY matrix:
                            // | 1     0   0 |
                            // | tanY  1   0 |
                            // | 0     0   1 |
                            current = new Avalonia.Matrix(1.0, tanValue, 0.0, 1.0, 0.0, 0.0);
                        }
                        break;
                }

                // Apply transform in sequence: current transform * result
                result = current * result;
            }

            return result;
        }
    }
}
