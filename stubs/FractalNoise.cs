// Stand-in for the standard assets' FractalNoise (the asset cannot be had): deterministic 2D gradient noise summed over octaves.
using System;

public class FractalNoise
{
    private readonly float _lacunarity;
    private readonly float _octaves;
    private readonly int _intOctaves;
    private readonly float[] _exponent;

    // h: how fast the octaves' weights fall; lacunarity: the frequency step between octaves;
    // octaves: how many (the fraction weights a last partial octave).
    public FractalNoise(float h, float lacunarity, float octaves)
    {
        _lacunarity = lacunarity;
        _octaves = octaves;
        _intOctaves = (int)octaves;
        _exponent = new float[_intOctaves + 1];
        float frequency = 1f;
        for (int i = 0; i <= _intOctaves; i++)
        {
            _exponent[i] = (float)Math.Pow(frequency, -h);
            frequency *= lacunarity;
        }
    }

    // Musgrave's hybrid multifractal: each octave is weighted by the ones below it.
    public float HybridMultifractal(float x, float y, float offset)
    {
        float result = (Noise(x, y) + offset) * _exponent[0];
        float weight = result;
        x *= _lacunarity;
        y *= _lacunarity;
        int i;
        for (i = 1; i < _intOctaves; i++)
        {
            weight = Math.Min(weight, 1f);
            float signal = (Noise(x, y) + offset) * _exponent[i];
            result += weight * signal;
            weight *= signal;
            x *= _lacunarity;
            y *= _lacunarity;
        }
        result += (_octaves - _intOctaves) * Noise(x, y) * _exponent[i];
        return result;
    }

    // Perlin-style gradient noise in about -1..1, from a hash of the lattice corners.
    private static float Noise(float x, float y)
    {
        int x0 = (int)Math.Floor(x);
        int y0 = (int)Math.Floor(y);
        float fx = x - x0;
        float fy = y - y0;
        float u = Fade(fx);
        float v = Fade(fy);
        float a = Lerp(Grad(x0, y0, fx, fy), Grad(x0 + 1, y0, fx - 1f, fy), u);
        float b = Lerp(Grad(x0, y0 + 1, fx, fy - 1f), Grad(x0 + 1, y0 + 1, fx - 1f, fy - 1f), u);
        return Lerp(a, b, v);
    }

    private static float Grad(int ix, int iy, float dx, float dy)
    {
        uint h = (uint)ix * 374761393u + (uint)iy * 668265263u;
        h = (h ^ (h >> 13)) * 1274126177u;
        double angle = (h ^ (h >> 16)) / (double)uint.MaxValue * 2.0 * Math.PI;
        return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy) * 1.4142f;
    }

    private static float Fade(float t)
    {
        return t * t * t * (t * (t * 6f - 15f) + 10f);
    }

    private static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }
}
