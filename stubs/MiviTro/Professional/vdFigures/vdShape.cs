// Part of the engine stand-in (stubs/MiviTro): figures made of other figures, placed at an origin and turned.
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdFigures
{
    /// <summary>
    /// A figure whose figures (FillShapeEntities) are built in its own coordinates; ECSMatrix
    /// turns them by Rotation (radians) and moves them to Origin.
    /// </summary>
    public class vdShape : vdFigure
    {
        private gPoint mOrigin = new gPoint();
        private double mRotation;

        public virtual gPoint Origin
        {
            get { return mOrigin; }
            set { mOrigin = value ?? new gPoint(); UpdateEcs(); }
        }

        public virtual double Rotation
        {
            get { return mRotation; }
            set { mRotation = value; UpdateEcs(); }
        }

        private void UpdateEcs()
        {
            mEcsMatrix = new Matrix();
            mEcsMatrix.RotateZMatrix(mRotation);
            mEcsMatrix.TranslateMatrix(mOrigin);
        }

        /// <summary>Adds the figures of the shape, in its own coordinates.</summary>
        public virtual void FillShapeEntities(ref vdEntities entities) { }

        /// <summary>The figures of the shape; the list has no document, so they get no handles.</summary>
        private vdEntities ShapeEntities()
        {
            vdEntities entities = new vdEntities();
            FillShapeEntities(ref entities);
            return entities;
        }

        public override Box BoundingBox
        {
            get
            {
                Box box = new Box();
                foreach (vdFigure f in ShapeEntities()) box.AddBox(f.BoundingBox);
                box.TransformBy(ECSMatrix);
                return box;
            }
        }

        protected override void DrawShape(vdRender render)
        {
            render.PushMatrix(ECSMatrix);
            foreach (vdFigure f in ShapeEntities()) f.Draw(render);
            render.PopMatrix();
        }

        /// <summary>The figures of the shape in world coordinates.</summary>
        public override vdEntities Explode()
        {
            vdEntities entities = ShapeEntities();
            foreach (vdFigure f in entities) f.Transformby(ECSMatrix);
            return entities;
        }

        /// <summary>Moves the origin and turns the shape; a scale is left to the shape's own sizes.</summary>
        public override void Transformby(Matrix mat)
        {
            double scale;
            mRotation = FigureTransform.Angle(mat, mOrigin, mRotation, out scale);
            mOrigin = mat.Transform(mOrigin);
            UpdateEcs();
            base.Transformby(mat);
        }
    }

    /// <summary>How a transform turns and scales a direction of a figure.</summary>
    internal static class FigureTransform
    {
        /// <summary>The direction <paramref name="angle"/> at <paramref name="origin"/> after <paramref name="mat"/>, and how much it is stretched.</summary>
        internal static double Angle(Matrix mat, gPoint origin, double angle, out double scale)
        {
            gPoint a = mat.Transform(origin), b = mat.Transform(origin.Polar(angle, 1.0));
            scale = a.Distance2D(b);
            return Globals.GetAngle(a, b);
        }
    }
}
