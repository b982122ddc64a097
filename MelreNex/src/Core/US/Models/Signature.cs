/*
 * Keeps a signature as raw image bytes and as an array of float points.
 */
using System.Drawing;

namespace MelreNex.Core.US.Models
{
	public class Signature
	{
		public byte[] BitmapStream { get; set; }

		public PointF[] Points { get; set; }
	}
}
