#pragma warning disable
namespace AvaCommon.SVG
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    [JsonSourceGenerationOptions(WriteIndented = false)]
    [JsonSerializable(typeof(AvaCommon.SVG.VectorDocument))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "10.0.15.504")]
    internal class VectorJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private JsonTypeInfo<double>? _Double;
        private JsonTypeInfo<double[]>? _DoubleArray;
        private JsonTypeInfo<VectorDocument>? _VectorDocument;
        private JsonTypeInfo<VectorElement>? _VectorElement;
        private JsonTypeInfo<List<VectorElement>>? _ListVectorElement;
        private JsonTypeInfo<string>? _String;

        public JsonTypeInfo<double> Double => 
            _Double 
                ?? (_Double = (JsonTypeInfo<double>)Options.GetTypeInfo(typeof(double))!);

        private JsonTypeInfo<double> Create_Double(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<double>(options, out JsonTypeInfo<double> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<double>(options, (JsonConverter)JsonMetadataServices.DoubleConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        public JsonTypeInfo<double[]> DoubleArray => 
            _DoubleArray 
                ?? (_DoubleArray = (JsonTypeInfo<double[]>)Options.GetTypeInfo(typeof(double[]))!);

        private JsonTypeInfo<double[]> Create_DoubleArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<double[]>(options, out JsonTypeInfo<double[]> jsonTypeInfo))
            {
                var infoValues = new JsonCollectionInfoValues<double[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = DoubleArraySerializeHandler,
                };

                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<double>(options, infoValues);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void DoubleArraySerializeHandler(Utf8JsonWriter writer, double[]? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                writer.WriteNumberValue((double)value[i]);
            }

            writer.WriteEndArray();
        }

        public JsonTypeInfo<VectorDocument> VectorDocument => 
            _VectorDocument 
                ?? (_VectorDocument = (JsonTypeInfo<VectorDocument>)Options.GetTypeInfo(typeof(VectorDocument))!);

        private JsonTypeInfo<VectorDocument> Create_VectorDocument(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<VectorDocument>(options, out JsonTypeInfo<VectorDocument> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<AvaCommon.SVG.VectorDocument>
                {
                    ObjectCreator = static () => new AvaCommon.SVG.VectorDocument(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => VectorDocumentPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorDocument).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, global::System.Type.EmptyTypes, null),
                    SerializeHandler = VectorDocumentSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<VectorDocument>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static JsonPropertyInfo[] VectorDocumentPropInit(JsonSerializerOptions options)
        {
            JsonPropertyInfo[] properties = new JsonPropertyInfo[3];

            var info0 = new JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorDocument),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorDocument)obj).Width,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorDocument)obj).Width = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "Width",
                JsonPropertyName = "width",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorDocument).GetProperty("Width", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Type.EmptyTypes, null)
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<double>(options, info0);

            var info1 = new JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorDocument),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorDocument)obj).Height,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorDocument)obj).Height = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "Height",
                JsonPropertyName = "height",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorDocument).GetProperty("Height", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Type.EmptyTypes, null)
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<double>(options, info1);

            var info2 = new JsonPropertyInfoValues<List<VectorElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorDocument),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorDocument)obj).Elements,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorDocument)obj).Elements = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "Elements",
                JsonPropertyName = "elements",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorDocument).GetProperty("Elements", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(List<VectorElement>), global::System.Type.EmptyTypes, null)
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<List<VectorElement>>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;

            return properties;
        }
        private static readonly JsonEncodedText PropName_width = JsonEncodedText.Encode("width");
        private static readonly JsonEncodedText PropName_height = JsonEncodedText.Encode("height");
        private static readonly JsonEncodedText PropName_elements = JsonEncodedText.Encode("elements");
        private void VectorDocumentSerializeHandler(Utf8JsonWriter writer, AvaCommon.SVG.VectorDocument? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WriteNumber(PropName_width, value.Width);
            writer.WriteNumber(PropName_height, value.Height);

            writer.WritePropertyName(PropName_elements);
            ListVectorElementSerializeHandler(writer, value.Elements);

            writer.WriteEndObject();
        }

        public JsonTypeInfo<AvaCommon.SVG.VectorElement> VectorElement => 
            _VectorElement 
                ?? (_VectorElement = (JsonTypeInfo<AvaCommon.SVG.VectorElement>)Options.GetTypeInfo(typeof(AvaCommon.SVG.VectorElement))!);

        private JsonTypeInfo<AvaCommon.SVG.VectorElement> Create_VectorElement(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<VectorElement>(options, out JsonTypeInfo<AvaCommon.SVG.VectorElement> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<VectorElement>
                {
                    ObjectCreator = static () => new AvaCommon.SVG.VectorElement(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => VectorElementPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, global::System.Type.EmptyTypes, null),
                    SerializeHandler = VectorElementSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<VectorElement>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static JsonPropertyInfo[] VectorElementPropInit(JsonSerializerOptions options)
        {
            JsonPropertyInfo[] properties = new JsonPropertyInfo[12];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).PathData,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).PathData = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "PathData",
                JsonPropertyName = "d",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("PathData", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Type.EmptyTypes, null)
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).Fill,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).Fill = value!,
                IgnoreCondition = JsonIgnoreCondition.Never,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "Fill",
                JsonPropertyName = "fill",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("Fill", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Type.EmptyTypes, null)
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            var info2 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).FillRule,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).FillRule = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "FillRule",
                JsonPropertyName = "fillRule",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("FillRule", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Type.EmptyTypes, null)
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;

            var info3 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).Stroke,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).Stroke = value!,
                IgnoreCondition = JsonIgnoreCondition.Never,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "Stroke",
                JsonPropertyName = "stroke",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("Stroke", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Type.EmptyTypes, null)
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, info3);

            var info4 = new JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).StrokeWidth,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).StrokeWidth = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "StrokeWidth",
                JsonPropertyName = "strokeWidth",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("StrokeWidth", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Type.EmptyTypes, null)
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo<double>(options, info4);

            var info5 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).StrokeLineCap,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).StrokeLineCap = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "StrokeLineCap",
                JsonPropertyName = "strokeLineCap",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("StrokeLineCap", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Type.EmptyTypes, null)
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo<string>(options, info5);
            properties[5].IsGetNullable = false;
            properties[5].IsSetNullable = false;

            var info6 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).StrokeLineJoin,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).StrokeLineJoin = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "StrokeLineJoin",
                JsonPropertyName = "strokeLineJoin",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("StrokeLineJoin", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Type.EmptyTypes, null)
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo<string>(options, info6);
            properties[6].IsGetNullable = false;
            properties[6].IsSetNullable = false;

            var info7 = new JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).StrokeMiterLimit,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).StrokeMiterLimit = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "StrokeMiterLimit",
                JsonPropertyName = "strokeMiterLimit",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("StrokeMiterLimit", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Type.EmptyTypes, null)
            };
            properties[7] = JsonMetadataServices.CreatePropertyInfo<double>(options, info7);

            var info8 = new JsonPropertyInfoValues<double[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).StrokeDashArray,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).StrokeDashArray = value!,
                IgnoreCondition = JsonIgnoreCondition.Never,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "StrokeDashArray",
                JsonPropertyName = "strokeDashArray",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("StrokeDashArray", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double[]), global::System.Type.EmptyTypes, null)
            };
            properties[8] = JsonMetadataServices.CreatePropertyInfo<double[]>(options, info8);

            var info9 = new JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).StrokeDashOffset,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).StrokeDashOffset = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "StrokeDashOffset",
                JsonPropertyName = "strokeDashOffset",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("StrokeDashOffset", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Type.EmptyTypes, null)
            };
            properties[9] = JsonMetadataServices.CreatePropertyInfo<double>(options, info9);

            var info10 = new JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).Opacity,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).Opacity = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "Opacity",
                JsonPropertyName = "opacity",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("Opacity", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Type.EmptyTypes, null)
            };
            properties[10] = JsonMetadataServices.CreatePropertyInfo<double>(options, info10);

            var info11 = new JsonPropertyInfoValues<double[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(AvaCommon.SVG.VectorElement),
                Converter = null,
                Getter = static obj => ((AvaCommon.SVG.VectorElement)obj).Transform,
                Setter = static (obj, value) => ((AvaCommon.SVG.VectorElement)obj).Transform = value!,
                IgnoreCondition = JsonIgnoreCondition.Never,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling),
                PropertyName = "Transform",
                JsonPropertyName = "transform",
                AttributeProviderFactory = static () => typeof(AvaCommon.SVG.VectorElement).GetProperty("Transform", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double[]), global::System.Type.EmptyTypes, null)
            };
            properties[11] = JsonMetadataServices.CreatePropertyInfo<double[]>(options, info11);

            return properties;
        }
        private static readonly JsonEncodedText PropName_d = JsonEncodedText.Encode("d");
        private static readonly JsonEncodedText PropName_fill = JsonEncodedText.Encode("fill");
        private static readonly JsonEncodedText PropName_fillRule = JsonEncodedText.Encode("fillRule");
        private static readonly JsonEncodedText PropName_stroke = JsonEncodedText.Encode("stroke");
        private static readonly JsonEncodedText PropName_strokeWidth = JsonEncodedText.Encode("strokeWidth");
        private static readonly JsonEncodedText PropName_strokeLineCap = JsonEncodedText.Encode("strokeLineCap");
        private static readonly JsonEncodedText PropName_strokeLineJoin = JsonEncodedText.Encode("strokeLineJoin");
        private static readonly JsonEncodedText PropName_strokeMiterLimit = JsonEncodedText.Encode("strokeMiterLimit");
        private static readonly JsonEncodedText PropName_strokeDashArray = JsonEncodedText.Encode("strokeDashArray");
        private static readonly JsonEncodedText PropName_strokeDashOffset = JsonEncodedText.Encode("strokeDashOffset");
        private static readonly JsonEncodedText PropName_opacity = JsonEncodedText.Encode("opacity");
        private static readonly JsonEncodedText PropName_transform = JsonEncodedText.Encode("transform");
        private void VectorElementSerializeHandler(Utf8JsonWriter writer, AvaCommon.SVG.VectorElement? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WriteString(PropName_d, value.PathData);
            writer.WriteString(PropName_fill, value.Fill);
            writer.WriteString(PropName_fillRule, value.FillRule);
            writer.WriteString(PropName_stroke, value.Stroke);
            writer.WriteNumber(PropName_strokeWidth, value.StrokeWidth);
            writer.WriteString(PropName_strokeLineCap, value.StrokeLineCap);
            writer.WriteString(PropName_strokeLineJoin, value.StrokeLineJoin);
            writer.WriteNumber(PropName_strokeMiterLimit, value.StrokeMiterLimit);

            writer.WritePropertyName(PropName_strokeDashArray);
            DoubleArraySerializeHandler(writer, value.StrokeDashArray);
            writer.WriteNumber(PropName_strokeDashOffset, value.StrokeDashOffset);
            writer.WriteNumber(PropName_opacity, value.Opacity);

            writer.WritePropertyName(PropName_transform);
            DoubleArraySerializeHandler(writer, value.Transform);

            writer.WriteEndObject();
        }

        public JsonTypeInfo<List<AvaCommon.SVG.VectorElement>> ListVectorElement => 
            _ListVectorElement 
                ?? (_ListVectorElement = (JsonTypeInfo<List<AvaCommon.SVG.VectorElement>>)Options.GetTypeInfo(typeof(List<AvaCommon.SVG.VectorElement>))!);

        private JsonTypeInfo<List<AvaCommon.SVG.VectorElement>> Create_ListVectorElement(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<VectorElement>>(options, out JsonTypeInfo<List<AvaCommon.SVG.VectorElement>> jsonTypeInfo))
            {
                var infoValues = new JsonCollectionInfoValues<List<AvaCommon.SVG.VectorElement>>
                {
                    ObjectCreator = static () => new List<AvaCommon.SVG.VectorElement>(),
                    SerializeHandler = ListVectorElementSerializeHandler,
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<AvaCommon.SVG.VectorElement>, AvaCommon.SVG.VectorElement>(options, infoValues);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListVectorElementSerializeHandler(Utf8JsonWriter writer, List<AvaCommon.SVG.VectorElement>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                VectorElementSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        public JsonTypeInfo<string> String => 
            _String 
                ?? (_String = (JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string))!);

        private JsonTypeInfo<string> Create_String(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, (JsonConverter)JsonMetadataServices.StringConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        protected override JsonSerializerOptions? GeneratedSerializerOptions { get; } = s_defaultOptions;

        public static readonly VectorJsonContext DefaultIndented = new VectorJsonContext(new JsonSerializerOptions { WriteIndented = true });

        private static readonly JsonSerializerOptions s_defaultOptions = new()
        {
            WriteIndented = false,
        };

        public static VectorJsonContext Default { get; } = new VectorJsonContext(new JsonSerializerOptions(s_defaultOptions));

        /// <summary>
        /// Initializes a new instance of the <see cref="VectorJsonContext"/> class.
        /// </summary>
        public VectorJsonContext() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VectorJsonContext"/> class
        /// with the specified options.
        /// </summary>
        public VectorJsonContext(JsonSerializerOptions? options) : base(options)
        {
        }

        static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null)
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            jsonTypeInfo = null!;
            return false;
        }

        static JsonConverter? GetRuntimeConverterForType(Type type, JsonSerializerOptions options)
        {
            for (int i = 0; i < options.Converters.Count; i++)
            {
                JsonConverter? converter = options.Converters[i];
                if (converter?.CanConvert(type) == true)
                {
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            return null;
        }

        static JsonConverter? ExpandConverter(Type type, JsonConverter converter, JsonSerializerOptions options, bool validateCanConvert = true)
        {
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            if (converter is JsonConverterFactory factory)
            {
                converter = factory.CreateConverter(type, options);
                if (converter is null || converter is JsonConverterFactory)
                {
                    throw new InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
                }
            }

            return converter;
        }

        /// <inheritdoc/>
        public override JsonTypeInfo? GetTypeInfo(Type type)
        {
            Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
            return typeInfo;
        }

        /// <inheritdoc/>
        JsonTypeInfo? IJsonTypeInfoResolver.GetTypeInfo(Type type, JsonSerializerOptions options)
        {
            if (type == typeof(double))
            {
                return Create_Double(options);
            }
            if (type == typeof(double[]))
            {
                return Create_DoubleArray(options);
            }
            if (type == typeof(global::AvaCommon.SVG.VectorDocument))
            {
                return Create_VectorDocument(options);
            }
            if (type == typeof(global::AvaCommon.SVG.VectorElement))
            {
                return Create_VectorElement(options);
            }
            if (type == typeof(global::System.Collections.Generic.List<global::AvaCommon.SVG.VectorElement>))
            {
                return Create_ListVectorElement(options);
            }
            if (type == typeof(string))
            {
                return Create_String(options);
            }
            return null;
        }

        private const global::System.Reflection.BindingFlags InstanceMemberBindingFlags = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic;
    }
}
