// Stand-in for Managed DirectX 9's Effect (Microsoft.DirectX.Direct3D). It compiles no shaders and
// runs none: it reads the effect file's techniques, with their pass counts, and its top-level
// parameters, and rejects any other name, as a real effect does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.DirectX.Direct3D
{
    public class Effect
    {
        private readonly Dictionary<string, int> passes = new Dictionary<string, int>();
        private readonly List<string> parameters = new List<string>();
        private string technique;

        private Effect(string source)
        {
            string text = Regex.Replace(source, @"//[^\n]*|/\*.*?\*/|#[^\n]*", "", RegexOptions.Singleline);
            // Top-level text keeps each brace block as an empty "{}"; a technique's block is
            // searched for its passes.
            StringBuilder top = new StringBuilder();
            int depth = 0, blockStart = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '{' && depth++ == 0)
                    blockStart = i;
                else if (text[i] == '}' && --depth == 0)
                {
                    Match name = Regex.Match(top.ToString(), @"\btechnique\s+(\w+)\s*$");
                    if (name.Success)
                    {
                        passes.Add(name.Groups[1].Value, Regex.Matches(text.Substring(blockStart, i - blockStart), @"\bpass\b").Count);
                        if (technique == null) technique = name.Groups[1].Value;
                    }
                    top.Append("{}");
                }
                else if (depth == 0)
                    top.Append(text[i]);
            }
            if (depth != 0)
                throw new DirectXException("Unbalanced braces in effect.");
            Regex declaration = new Regex(@"^\s*(?!static\b|struct\b|technique\b)(?:(?:uniform|extern|shared|const)\s+)*\w+\s+(\w+)\s*(?:\[\s*\d*\s*\])?\s*(?::\s*\w+\s*)?(?:=.*)?$", RegexOptions.Singleline);
            foreach (string statement in top.ToString().Split(';', '{', '}'))
            {
                Match m = declaration.Match(statement);
                if (m.Success)
                    parameters.Add(m.Groups[1].Value);
            }
        }

        /// <summary>A missing file throws, as the real call does.</summary>
        public static Effect FromFile(Device device, string sourceDataFile, object preprocessorDefines, object includeFile, ShaderFlags flags, object pool, out string compilationErrors)
        {
            compilationErrors = "";
            return new Effect(File.ReadAllText(sourceDataFile));
        }

        public string Technique
        {
            get { return technique; }
            set
            {
                if (!passes.ContainsKey(value))
                    throw new DirectXException("The effect has no technique " + value + ".");
                technique = value;
            }
        }

        public void SetValue(string parameter, object value)
        {
            if (!parameters.Contains(parameter))
                throw new DirectXException("The effect has no parameter " + parameter + ".");
        }

        public int Begin(int flags) { return passes[technique]; }
        public void BeginPass(int pass) { }
        public void EndPass() { }
        public void End() { }
    }
}
