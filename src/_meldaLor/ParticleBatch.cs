/*
 * Particle systems are queued between Begin and End and drawn as textured quads through a single
 * BasicEffect. Begin sets the view and projection and keeps the inverse view as the camera pose.
 * Draw only queues systems. End stable-sorts them by DrawOrder, switches the device to read-only
 * depth with no culling, draws each system, and then restores the earlier device states. The
 * vertex buffer holds capacity quads, so a system with more live particles is drawn in several
 * chunks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Particles;

namespace _meldaLor
{
    /// <summary>
    /// Pinta las particulas como quads texturizados con un BasicEffect. Draw solo recoge los
    /// sistemas; End los pinta ordenados por "DrawOrder" (y de atras adelante si "IsDepthSorted").
    /// Cada particula lee "Position", "Size", "Angle", "Alpha", "Color", "Frame"; el sistema lee
    /// "Texture" (nombre o ParticleTexture), "BlendState" y "BillboardOrientation" (por defecto
    /// ViewPlaneAligned; los decals traen la suya con "Normal" y "Axis").
    /// </summary>
    public class ParticleBatch
    {
        private readonly GraphicsDevice _device;
        private readonly ContentManager _content;
        private readonly BasicEffect _effect;
        /// <summary>
        /// Four vertices per quad, rewritten for every chunk; the contents are only valid until the
        /// next call to Pinta.
        /// </summary>
        private readonly VertexPositionColorTexture[] _vertices;
        /// <summary>
        /// The indices are built once in the constructor and never change; they are shorts, so
        /// capacity * 4 - 1 must fit in a short, which means at most 8192 quads.
        /// </summary>
        private readonly short[] _indices;
        private readonly int _capacidad;
        private readonly List<ParticleSystem> _sistemas = new List<ParticleSystem>();
        /// <summary>
        /// Scratch arrays for draw order and depth, shared by all systems and grown only when a
        /// system has more live particles than any seen before.
        /// </summary>
        private int[] _orden = new int[0];
        private float[] _profundidad = new float[0];
        /// <summary>
        /// This is the camera's world pose: its Translation gives the camera position, and Up,
        /// Forward and Backward give its axes.
        /// </summary>
        private Matrix _camara;
        private BlendState _blendAnterior;
        private DepthStencilState _depthAnterior;
        private RasterizerState _rasterAnterior;

        public ParticleBatch(GraphicsDevice device, ContentManager content, int capacity)
        {
            _device = device;
            _content = content;
            _capacidad = capacity;
            _effect = new BasicEffect(device) { TextureEnabled = true, VertexColorEnabled = true, LightingEnabled = false };
            _vertices = new VertexPositionColorTexture[capacity * 4];
            _indices = new short[capacity * 6];
            // Quad i uses vertices 4i to 4i+3 as the triangles (0,1,2) and (0,2,3); for example,
            // quad 2 gets the indices 8,9,10,8,10,11.
            for (int i = 0; i < capacity; i++)
            {
                _indices[i * 6 + 0] = (short)(i * 4);
                _indices[i * 6 + 1] = (short)(i * 4 + 1);
                _indices[i * 6 + 2] = (short)(i * 4 + 2);
                _indices[i * 6 + 3] = (short)(i * 4);
                _indices[i * 6 + 4] = (short)(i * 4 + 2);
                _indices[i * 6 + 5] = (short)(i * 4 + 3);
            }
        }

        public void Begin(Matrix view, Matrix projection)
        {
            _effect.World = Matrix.Identity;
            _effect.View = view;
            _effect.Projection = projection;
            // The view is inverted once per Begin so that each particle does not have to do it.
            _camara = Matrix.Invert(view);
            _sistemas.Clear();
        }

        /// <summary>
        /// Children are queued right after their parent, recursively, so at equal DrawOrder a
        /// parent is drawn before its children.
        /// </summary>
        public void Draw(ParticleSystem particleSystem, bool includeChildren)
        {
            _sistemas.Add(particleSystem);
            if (includeChildren)
                foreach (var hijo in particleSystem.Children)
                    Draw(hijo, true);
        }

        public void End()
        {
            // Insercion estable por DrawOrder: a igual orden se pintan en el orden de Draw.
            for (int i = 1; i < _sistemas.Count; i++)
            {
                var ps = _sistemas[i];
                int j = i - 1;
                // Because the comparison is a strict >, equal values never swap; for example,
                // DrawOrder values 2,0,2 become 0,2,2, and the two 2s keep their queued order.
                for (; j >= 0 && Uniforme(_sistemas[j], "DrawOrder", 0) > Uniforme(ps, "DrawOrder", 0); j--)
                    _sistemas[j + 1] = _sistemas[j];
                _sistemas[j + 1] = ps;
            }

            _blendAnterior = _device.BlendState;
            _depthAnterior = _device.DepthStencilState;
            _rasterAnterior = _device.RasterizerState;
            // DepthRead tests against the opaque scene without writing depth, so translucent quads
            // do not hide one another; CullNone keeps a quad visible whichever way its rotation
            // leaves it facing.
            _device.DepthStencilState = DepthStencilState.DepthRead;
            _device.RasterizerState = RasterizerState.CullNone;
            foreach (var ps in _sistemas)
                DrawSistema(ps);
            // DrawSistema changes BlendState for each system, so the value saved before drawing is
            // restored here.
            _device.BlendState = _blendAnterior;
            _device.DepthStencilState = _depthAnterior;
            _device.RasterizerState = _rasterAnterior;
            _sistemas.Clear();
        }

        /// <summary>
        /// Returns the DefaultValue of the named parameter, or defecto when Get finds no parameter
        /// of that name and type.
        /// </summary>
        private static T Uniforme<T>(ParticleSystem ps, string nombre, T defecto)
        {
            var p = ps.Parameters.Get<T>(nombre);
            return p != null ? p.DefaultValue : defecto;
        }

        private void DrawSistema(ParticleSystem ps)
        {
            int n = ps.NumberOfActiveParticles;
            var posiciones = ps.Parameters.Get<Vector3F>("Position");
            ParticleTexture particleTexture = Uniforme<ParticleTexture>(ps, "Texture", null);
            string nombre = particleTexture != null ? particleTexture.Name : Uniforme<string>(ps, "Texture", null);
            // A system is skipped when it has no live particles, no Position parameter, or no
            // texture given as either a ParticleTexture or a content name.
            if (n == 0 || posiciones == null || nombre == null)
                return;

            var frames = particleTexture != null ? particleTexture.Frames : null;
            var tamaños = ps.Parameters.Get<float>("Size");
            var angulos = ps.Parameters.Get<float>("Angle");
            var alphas = ps.Parameters.Get<float>("Alpha");
            var colores = ps.Parameters.Get<Vector3F>("Color");
            var numerosFrame = ps.Parameters.Get<int>("Frame");
            var orientacion = Uniforme(ps, "BillboardOrientation", ParticleBillboardOrientation.ViewPlaneAligned);
            var normales = ps.Parameters.Get<Vector3F>(orientacion.NormalParameter);
            var ejes = ps.Parameters.Get<Vector3F>(orientacion.AxisParameter);
            // Any BlendState other than "Additive", including a missing one, draws with
            // AlphaBlend.
            bool aditivo = Uniforme<string>(ps, "BlendState", "AlphaBlend") == "Additive";

            // En Local las particulas van relativas a la pose del sistema; en World ya estan en el mundo.
            Matrix poseSistema = ps.PoseWorld;
            Matrix mundo = ps.ReferenceFrame == ParticleReferenceFrame.Local ? poseSistema : Matrix.Identity;
            Vector3 posicionCamara = _camara.Translation;

            if (_orden.Length < n)
            {
                _orden = new int[n];
                _profundidad = new float[n];
            }
            for (int k = 0; k < n; k++)
                _orden[k] = (ps.ParticleStartIndex + k) % ps.MaxNumberOfParticles;
            if (Uniforme(ps, "IsDepthSorted", false))
            {
                // Las mas lejanas primero.
                for (int k = 0; k < n; k++)
                    _profundidad[k] = -Vector3.Dot(Vector3.Transform(posiciones.GetValue(_orden[k]).ToXna(), mundo) - posicionCamara, _camara.Forward);
                // The depth is the negated distance along the camera's forward axis, so an
                // ascending sort puts the farthest particles first; Array.Sort moves the _orden
                // entries along with their keys.
                Array.Sort(_profundidad, _orden, 0, n);
            }

            _effect.Texture = _content.Load<Texture2D>(nombre);
            _device.BlendState = aditivo ? BlendState.Additive : BlendState.AlphaBlend;

            int quads = 0;
            for (int k = 0; k < n; k++)
            {
                int i = _orden[k];
                Vector3 p = Vector3.Transform(posiciones.GetValue(i).ToXna(), mundo);

                // The normal comes from a per-particle parameter if one exists; otherwise it
                // points toward the camera for viewpoint-oriented normals, and faces the camera
                // backward for view-plane alignment.
                Vector3 normal = normales != null ? Vector3.TransformNormal(normales.GetValue(i).ToXna(), mundo)
                    : orientacion.NormalParameter == ParticleBillboardOrientation.ViewpointOrientedNormal ? posicionCamara - p
                    : _camara.Backward;
                // The axis comes from a per-particle parameter if one exists; otherwise it is the
                // camera's up in view space, or else the system's world up.
                Vector3 eje = ejes != null ? Vector3.TransformNormal(ejes.GetValue(i).ToXna(), mundo)
                    : orientacion.IsAxisInViewSpace ? _camara.Up : poseSistema.Up;
                // Con el eje fijo la normal se ajusta al eje; si no, el eje se ajusta a la normal.
                if (orientacion.IsAxisFixed)
                    normal -= eje * Vector3.Dot(normal, eje);
                else
                    eje -= normal * Vector3.Dot(eje, normal);
                // Right is the cross product of axis and normal; if it is near zero (axis parallel
                // to the normal) or the axis is near zero, no quad can be built and the particle
                // is skipped.
                Vector3 derecha = Vector3.Cross(eje, normal);
                if (derecha.LengthSquared() < 1e-8f || eje.LengthSquared() < 1e-8f)
                    continue;
                derecha.Normalize();
                eje.Normalize();

                float angulo = angulos != null ? angulos.GetValue(i) : 0;
                if (angulo != 0)
                {
                    // This rotates both edges within the quad's plane; at an angle of pi/2,
                    // derecha becomes the old eje and eje becomes the old derecha negated.
                    float c = (float)Math.Cos(angulo), s = (float)Math.Sin(angulo);
                    Vector3 d = derecha * c + eje * s;
                    eje = eje * c - derecha * s;
                    derecha = d;
                }

                ParticleTextureFrame frame = ParticleTextureFrame.Default;
                if (frames != null && frames.Length > 0)
                    frame = frames[MathHelper.Clamp(numerosFrame != null ? numerosFrame.GetValue(i) : 0, 0, frames.Length - 1)];
                float tamaño = tamaños != null ? tamaños.GetValue(i) : 1;
                float alpha = alphas != null ? alphas.GetValue(i) : 1;
                Vector3 color = colores != null ? colores.GetValue(i).ToXna() : Vector3.One;
                // AlphaBlend de MonoGame espera el color premultiplicado por alpha.
                Color c4 = aditivo ? new Color(color.X, color.Y, color.Z, alpha) : new Color(color * alpha) { A = (byte)(MathHelper.Clamp(alpha, 0, 1) * 255) };

                Vector3 ancho = derecha * (tamaño * frame.Scale.X);
                Vector3 alto = eje * (tamaño * frame.Scale.Y);
                // The corner is placed so that ReferencePoint marks where p falls on the quad;
                // with (0.5,0.5), p is the centre. The vertices then run top-left, top-right,
                // bottom-right, bottom-left, which matches the index pattern.
                Vector3 esquina = p - ancho * frame.ReferencePoint.X + alto * frame.ReferencePoint.Y;
                Vector2 tl = frame.TopLeft.ToXna(), br = frame.BottomRight.ToXna();
                int v = quads * 4;
                _vertices[v + 0] = new VertexPositionColorTexture(esquina, c4, tl);
                _vertices[v + 1] = new VertexPositionColorTexture(esquina + ancho, c4, new Vector2(br.X, tl.Y));
                _vertices[v + 2] = new VertexPositionColorTexture(esquina + ancho - alto, c4, br);
                _vertices[v + 3] = new VertexPositionColorTexture(esquina - alto, c4, new Vector2(tl.X, br.Y));
                // When the buffer is full, it is drawn and reused from the start for the rest of
                // the system's particles.
                if (++quads == _capacidad)
                {
                    Pinta(quads);
                    quads = 0;
                }
            }
            // Draws whatever remains; Pinta returns without drawing when there is nothing left.
            Pinta(quads);
        }

        private void Pinta(int quads)
        {
            if (quads == 0)
                return;
            // Applying the pass here makes the texture and blend state set for this system take
            // effect; each quad is drawn as two triangles.
            _effect.CurrentTechnique.Passes[0].Apply();
            _device.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, _vertices, 0, quads * 4, _indices, 0, quads * 2);
        }
    }
}
