using System;
using System.ComponentModel;

namespace Selvolia.IO
{
    /// <summary>
    /// Représente une information de remplissage pour une chaîne.
    /// </summary>
    public class Padding
    {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="Padding"/>.
        /// </summary>
        public Padding()
            :this(0)
        { }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="Padding"/>.
        /// </summary>
        /// <param name="_length">Longueur maximale de la chaîne de destination.</param>
        public Padding(Int32 _length)
            :this(_length, ePadding.Left)
        { }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="Padding"/>.
        /// </summary>
        /// <param name="_length">Longueur maximale de la chaîne de destination.</param>
        /// <param name="_direction">Direction de remplissage.</param>
        public Padding(Int32 _length, ePadding _direction)
            :this(_length, _direction, ' ')
        { }


        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="Padding"/>.
        /// </summary>
        /// <param name="_length">Longueur maximale de la chaîne de destination.</param>
        /// <param name="_direction">Direction de remplissage.</param>
        /// <param name="_char">Caractère de Remplissage.</param>
        public Padding(Int32 _length, ePadding _direction, Char _char)
        {
            // The length is a target width, not a limit: PadLeft and PadRight never shorten, so
            // "abcdef" with Length 3 comes back unchanged.
            Length = _length;
            Direction = _direction;
            Char = _char;
        }

        /// <summary>
        /// Récupère ou définis le caractère de remplissage.
        /// </summary>
        [DefaultValue(' ')]
        public Char Char { get; set; }

        /// <summary>
        /// Récupère ou définis la direction de remplissage.
        /// </summary>
        [DefaultValue(ePadding.Left)]
        public ePadding Direction { get; set; }

        /// <summary>
        /// Récupère ou définis la longueur maximale de la chaîne de destination.
        /// </summary>
        [DefaultValue(0)]
        public Int32 Length { get; set; }

        /// <summary>
        /// Applique le remplissage sur la chaîne donnée.
        /// </summary>
        /// <param name="_value">Chaîne sur laquelle appliquer le remplissage.</param>
        /// <returns>La chaîne donnée avec remplissage.</returns>
        public String Apply(String _value)
        {
            // Null is rejected for every direction, including None.
            _value.ThrowIfNull("_value");
            switch (this.Direction)
            {
                case ePadding.Left:
                    // Left pads at the start: "42" with Length 5 and '0' gives "00042". A negative
                    // Length makes PadLeft and PadRight throw.
                    return _value.PadLeft(this.Length, this.Char);
                case ePadding.None:
                    return _value;
                case ePadding.Right:
                    return _value.PadRight(this.Length, this.Char);
                default:
                    // A value cast from an integer outside the enum's members ends up here.
                    throw new InvalidEnumException<ePadding>(this.Direction);
            }
        }
    }
}
