using System;
using System.Collections.Generic;
using CadApiHelper.Entities.Edit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace CadApiHelper.Geometry
{
    /// <summary>
    /// A classe representa uma circunferência ou circulo. 
    /// </summary>
    [Serializable]
    public class ChCircle : IChCircle
    {
        /// <summary>
        /// Starts as a fresh point so Center is not null on the instance built from an object id
        /// when conversion fails.
        /// </summary>
        private IChPoint _center = new ChPoint();

        private bool _isValid = true;

        private double _radius;

        [NonSerialized]
        private object tag;

        /// <summary>
        /// Obtém a área dessa forma geométrica.
        /// </summary>
        public double Area => ChAngles.PI * Math.Pow(Radius, 2);

        /// <summary>
        /// Obtém o ponto central dessa circunferência.
        /// </summary>
        public IChPoint Center
        {
            get => _center;
            set => _center = value;
        }

        /// <summary>
        /// Obtém o diâmetro dessa circunferência.
        /// </summary>
        public double Diameter => Radius * 2;

        /// <summary>
        /// Verifica se esse segmento é válido.
        /// </summary>
        public bool IsValid
        {
            get => _isValid;
            set => _isValid = value;
        }

        /// <summary>
        /// Obtém a área ou perimetro, dependendo da implementação, desse segmento.
        /// </summary>
        public double Length => Perimeter;

        /// <summary>
        /// Obtém o perímetro da forma geométrica.
        /// </summary>
        public double Perimeter => Radius * ChAngles.PI * 2;

        /// <summary>
        /// Obtém o raio dessa circunferência.
        /// </summary>
        public double Radius
        {
            get => _radius;
            set => _radius = value;
        }

        /// <summary>
        /// Obtém o tipo do segmento.
        /// </summary>
        public ChSegmentType SegmentType => ChSegmentType.Circle;

        /// <summary>
        /// Obtém ou define a tag desse objeto.
        /// </summary>
        public object Tag
        {
            get => tag;
            set => tag = value;
        }

        /// <summary>
        /// Inicializa a partir de um objeto para editar,
        /// então será verificado se válida para converter,
        /// se não é <code>invalid</code>.
        /// </summary>
        /// <param name="id">Um objeto para converter.</param>
        public ChCircle(CadApiHelper.Core.ChObjectId id)
        {
            // The edit wrapper is disposed as soon as center and radius are copied out, so nothing
            // from the database object is kept afterwards.
            using (var obj = new ChEditCircle(id, false))
            {
                if (obj.DbObject == null)
                {
                    // The circle stays at the default center with radius zero; callers must check
                    // IsValid before using it.
                    IsValid = false;
                    return;
                }

                _center = new ChPoint(obj.DbObject.Center.X, obj.DbObject.Center.Y, obj.DbObject.Center.Z);
                Radius = obj.DbObject.Radius;
            }
        }

        /// <summary>
        /// Inicializa os valores do ponto central e o raio dessa circunferência.
        /// </summary>
        /// <param name="center">O ponto central dessa circunferência.</param>
        /// <param name="radius">O raio dessa circunferência.</param>
        public ChCircle(IChPoint center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        /// <summary>
        /// Cria uma circunferência a partir dos valores do ponto central e o raio.
        /// </summary>
        /// <param name="center">O ponto central dessa circunferência.</param>
        /// <param name="radius">O raio dessa circunferência.</param>
        public static IChCircle Create(IChPoint center, double radius)
        {
            return new ChCircle(center, radius);
        }

        /// <summary>
        /// Retorna uma cópia dessa circunferência.
        /// </summary>
        public IChSegment CopySegment()
        {
            // The copy has its own centre, so translating it leaves the original where it is.
            return new ChCircle(Center.To3dPoint().ToPoint(), Radius);
        }

        /// <summary>
        /// Retorna a distância do centro para um ponto.
        /// </summary>
        /// <param name="point">O outro ponto.</param>
        /// <returns>Um ponto valor em Double.</returns>
        public double DistanceOfCenter(IChPoint point)
        {
            return Center.Distance(point);
        }

        /// <summary>
        /// Verifica se os segmentos são igual.
        /// </summary>
        /// <param name="obj">Um objeto para comparar.</param>
        /// <returns>Um valor verdadeiro ou falso.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as IChCircle);
        }

        /// <summary>
        /// Verifica se os segmentos são igual.
        /// </summary>
        /// <param name="other">Um outro segmento para comparar.</param>
        /// <returns>Um valor verdadeiro ou falso.</returns>
        public bool Equals(IChSegment other)
        {
            if (other == null || other.SegmentType != ChSegmentType.Circle)
                return false;
            return Equals((IChCircle)other);
        }

        /// <summary>
        /// Verifica se os segmentos são igual.
        /// </summary>
        /// <param name="other">Um outra circunferência para comparar.</param>
        /// <returns>Um valor verdadeiro ou falso.</returns>
        public bool Equals(IChCircle other)
        {
            if (other == null) return false;

            bool _pontoEqual = other.Center.Equals(Center);
            // Exact double comparison with no tolerance, unlike IsOn.
            bool _raioEqual  = other.Radius.Equals(Radius);

            return _pontoEqual && _raioEqual;
        }

        /// <summary>
        /// Obtém a o hash code dessa instância.
        /// </summary>
        /// <returns>Um valor do tipo <see cref="int"/> referente ao hash</returns>
        public override int GetHashCode()
        {
            int hashCode = 346259955;
            var equalityComparer = EqualityComparer<IChPoint>.Default;

            // The members that Equals compares, and no others.
            hashCode = hashCode * -1521134295 + equalityComparer.GetHashCode(_center);
            hashCode = hashCode * -1521134295 + _radius.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Verifica se esse segmento cruza outro segmento informado.
        /// </summary>
        /// <param name="segment">Outro segmento para verificar.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool IntersectWith(IChSegment segment)
        {
            var points = new List<IChPoint>();
            return IntersectWith(segment, points);
        }

        /// <summary>
        /// Verifica se esse segmento cruza outro segmento informado.
        /// </summary>
        /// <param name="segment">Outro segmento para verificar.</param>
        /// <param name="points">Uma lista de pontos para armazenar a intereseção.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool IntersectWith(IChSegment segment, List<IChPoint> points)
        {
            if (segment == null)
                return false;

            switch (segment.SegmentType)
            {
                case ChSegmentType.Arc:
                    var _arco = segment as IChArc;
                    if (_arco == null)
                        return false;
                    // Arcs are tested against this full circle first, then only the points within
                    // the arc limits are kept.
                    return ChIntersectionHelper.IntersectionCircletWithArc(this, _arco, points);

                case ChSegmentType.Line:
                    var _linha = segment as ChLineSegment;
                    if (_linha == null)
                        return false;
                    return ChIntersectionHelper.IntersectionLineSegmentWithCircle(_linha, this, points);

                case ChSegmentType.Circle:
                    // A segment that reports Circle but is another IChCircle type gets no
                    // intersection test.
                    var _circulo = segment as ChCircle;
                    if (_circulo == null)
                        return false;
                    return ChIntersectionHelper.IntersectionCircletWithCircle(this, _circulo, points);
            }
            return false;
        }

        /// <summary>
        /// Verifica se o ponto está dentro dessa seção.
        /// </summary>
        /// <param name="point">O ponto para verificar.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool IsInside(IChPoint point)
        {
            // The boundary counts as inside, with no tolerance.
            return Math.Abs(Center.Distance(point)) <= Radius;
        }

        /// <summary>
        /// Verifica se o ponto está nessa circunferência.
        /// </summary>
        /// <param name="point">O ponto para verificar.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool IsOn(IChPoint point)
        {
            return IsOn(point, ChPoint.Tolerance);
        }

        /// <summary>
        /// Verifica se o ponto está nessa circunferência.
        /// </summary>
        /// <param name="point">O ponto para verificar.</param>
        /// <param name="tolerance">A tolerancia.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool IsOn(IChPoint point, double tolerance)
        {
            var distance = Math.Abs(Center.Distance(point));
            // True when the distance from the center is within tolerance of the radius, e.g.
            // radius 5 and distance 5.0005 with tolerance 0.001.
            return Math.Abs(distance - Radius) <= tolerance;
        }

        /// <summary>
        /// Translaciona os pontos dessa circunferência
        /// obtendo a diferença entre os respectivos pontos do segmento
        /// e assim definindo o translado de cada ponto.
        /// </summary>
        /// <param name="deltaX">A diferença da posição X.</param>
        /// <param name="deltaY">A diferença da posição Y.</param>
        public void Translation2d(double deltaX, double deltaY)
        {
            // The center is moved in place, so every holder of the same point reference sees the
            // move.
            Center.Translacao2d(deltaX, deltaY);
        }
    }
}
