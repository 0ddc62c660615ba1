using UnityEngine;

public class SmoothRandom
{
   private static FractalNoise s_Noise;

   /// <summary>
   /// Same noise at the same time for each axis, with a different second argument, so the three
   /// components differ.
   /// </summary>
   public static Vector3 GetVector3(float speed)
   {
     float xtime   = Time.time * 0.01f * speed;
     return new Vector3(Get().HybridMultifractal(xtime, 15.73f, 0.58f), Get().HybridMultifractal(xtime, 63.94f, 0.58f), Get().HybridMultifractal(xtime, 0.2f, 0.58f));
   }    
     
   public static float Get(float speed)
   {
     float xtime = Time.time * 0.01f * speed;
     // Time is scaled by 0.01 a second time, so at equal speed this drifts 100 times slower than
     // GetVector3.
     return Get().HybridMultifractal(xtime * 0.01f, 15.7f, 0.65f);
   }

   private static FractalNoise Get()
   {
     // Created once, on first use.
     if (s_Noise == null)
     {
       //NOTE: No need to ever restart the noise with a seed, because there's no randomness to it, 
       //      it's 100% deterministic, it's just so complex it generates a "random" looking shake
       s_Noise = new FractalNoise(1.27f,2.04f, 8.36f);
     }
     
     return s_Noise;
   }  
}
