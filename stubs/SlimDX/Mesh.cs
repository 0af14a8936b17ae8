// Stand-in for SlimDX.Direct3D9.Mesh, written for VirtualHaunt from its calls. FromStream reads a
// text-format DirectX .x file: the first Mesh's vertex and face counts, its MeshMaterialList's
// materials (diffuse faceColor and TextureFilename) and whether it carries normals or texture
// coordinates. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SlimDX.Direct3D9
{
    [Flags] public enum MeshFlags { Managed = 0x220 }
    public enum CleanType { BackFacing = 1, Bowties = 2, Optimization = 4 }
    [Flags] public enum VertexFormat { None = 0, Position = 2, Normal = 16, Texture1 = 256 }

    public class Mesh : IDisposable
    {
        ExtendedMaterial[] _materials;

        Mesh(Device device, int vertexCount, int faceCount, VertexFormat format, ExtendedMaterial[] materials)
        {
            Device = device;
            VertexCount = vertexCount;
            FaceCount = faceCount;
            VertexFormat = format;
            _materials = materials;
        }

        public Device Device { get; private set; }
        public int VertexCount { get; private set; }
        public int FaceCount { get; private set; }
        public VertexFormat VertexFormat { get; private set; }

        /// <summary>
        /// Reads only the text form and ignores flags; the D3DX loader behind SlimDX also accepts
        /// binary and compressed .x files and reports failure with a SlimDX exception, not
        /// InvalidDataException or a parse error.
        /// </summary>
        public static Mesh FromStream(Device device, Stream stream, MeshFlags flags)
        {
            string text;
            using (var reader = new StreamReader(stream, Encoding.ASCII)) text = reader.ReadToEnd();
            if (!text.StartsWith("xof ") || text.Substring(8, 3) != "txt")
                throw new InvalidDataException("Not a text-format .x file.");
            var t = new Tokens(text.Substring(16));

            t.SkipTo("Mesh");
            int vertexCount = t.Int();
            t.Skip(3 * vertexCount);
            int faceCount = t.Int();
            for (int f = 0; f < faceCount; f++) t.Skip(t.Int());

            VertexFormat format = VertexFormat.Position;
            var materials = new List<ExtendedMaterial>();
            // The mesh's child objects follow until its closing brace.
            for (int depth = 1; depth > 0 && !t.End; )
            {
                string word = t.Next();
                if (word == "{") depth++;
                else if (word == "}") depth--;
                else if (word == "MeshNormals") format |= VertexFormat.Normal;
                else if (word == "MeshTextureCoords") format |= VertexFormat.Texture1;
                else if (word == "Material") { materials.Add(ReadMaterial(t)); }
            }
            return new Mesh(device, vertexCount, faceCount, format, materials.ToArray());
        }

        static ExtendedMaterial ReadMaterial(Tokens t)
        {
            t.SkipTo(null);
            float r = t.Float(), g = t.Float(), b = t.Float(), a = t.Float();
            // Only the diffuse colour is kept, while the D3DX loader also fills the material's
            // power, specular and emissive values from the file.
            var material = new Material { Diffuse = new Color4(a, r, g, b) };
            t.Skip(7); // power, specular and emissive colours
            string texture = null;
            for (int depth = 1; depth > 0; )
            {
                string word = t.Next();
                if (word == "{") depth++;
                else if (word == "}") depth--;
                else if (word == "TextureFilename" || word == "TextureFileName") { t.SkipTo(null); texture = t.Next().Trim('"'); }
            }
            return new ExtendedMaterial { MaterialD3D = material, TextureFileName = texture };
        }

        public ExtendedMaterial[] GetMaterials() { return (ExtendedMaterial[])_materials.Clone(); }

        /// <summary>
        /// Returns a copy with the same counts whatever the clean type, where D3DX's clean can add
        /// vertices when it splits shared ones.
        /// </summary>
        public Mesh Clean(CleanType type) { return new Mesh(Device, VertexCount, FaceCount, VertexFormat, _materials); }

        /// <summary>
        /// Only the reported vertex format changes; flags are ignored and no vertex data is
        /// converted.
        /// </summary>
        public Mesh Clone(Device device, MeshFlags flags, VertexFormat format) { return new Mesh(device, VertexCount, FaceCount, format, _materials); }

        public Result ComputeNormals() { return Result.Success; }

        public Result DrawSubset(int subset) { return Result.Success; }

        public void Dispose() { }

        /// <summary>The words, numbers, strings and braces of a .x body; ';' and ',' only separate them.</summary>
        class Tokens
        {
            readonly List<string> _items = new List<string>();
            int _pos;

            public Tokens(string text)
            {
                for (int i = 0; i < text.Length; )
                {
                    char c = text[i];
                    if (char.IsWhiteSpace(c) || c == ';' || c == ',') i++;
                    else if (c == '#' || (c == '/' && i + 1 < text.Length && text[i + 1] == '/')) { while (i < text.Length && text[i] != '\n') i++; }
                    else if (c == '{' || c == '}') { _items.Add(c.ToString()); i++; }
                    else if (c == '"') { int end = text.IndexOf('"', i + 1); _items.Add(text.Substring(i, end - i + 1)); i = end + 1; }
                    else
                    {
                        int start = i;
                        while (i < text.Length && !char.IsWhiteSpace(text[i]) && ";,{}\"".IndexOf(text[i]) < 0) i++;
                        _items.Add(text.Substring(start, i - start));
                    }
                }
            }

            public bool End { get { return _pos >= _items.Count; } }

            public string Next()
            {
                if (End) throw new InvalidDataException("Unexpected end of .x file.");
                return _items[_pos++];
            }

            /// <summary>Moves past the opening brace of the next object named so (any object when null).</summary>
            public void SkipTo(string name)
            {
                if (name != null) while (Next() != name) { }
                while (Next() != "{") { }
            }

            public void Skip(int count) { for (int i = 0; i < count; i++) Next(); }

            public int Int() { return int.Parse(Next(), CultureInfo.InvariantCulture); }

            public float Float() { return float.Parse(Next(), CultureInfo.InvariantCulture); }
        }
    }
}
