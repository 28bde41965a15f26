/*
 * Plays sprite-sheet animations on a billboard and picks one of eight view directions from the
 * angle between the player's and the zombie's orientations. AñadeAnimacion fills a flat list that
 * is read in blocks of eight entries, one per view, so an entry's index is view + animation * 8.
 * On each call, nextFrameRender runs a frame timer and steps the frame index either back and forth
 * or once through. It then turns that index into a row and column and passes them to the
 * billboard.
 */
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using System;
using System.Collections.Generic;
using System.Resources;

namespace _meldaLor
{
    class AnimacionBillboard
    {

        Billboard billBoard;
        
        /// <summary>
        /// Holds blocks of eight entries per animation, in the order AñadeAnimacion was called; an
        /// animation index whose block is not complete makes nextFrameRender index past the end of
        /// the list.
        /// </summary>
        List<Animacion> animacionPlay;

        Texture2D textura;
        
        int frame;

        int fila;

        int columna;

        /// <summary>
        /// Seconds left before the next frame step; nextFrameRender subtracts the elapsed time and
        /// refills it from tiempoAnimacion once it goes negative.
        /// </summary>
        float timeFrameAnimacion;

        int posicionVistaAnimacionActual;

        /// <summary>
        /// Starts at 0, so a first call with animation 0 does not reset, which leaves frame at its
        /// initial 0 anyway.
        /// </summary>
        int animacionAntigua;

        bool finAnimacion;

        public bool GetFinalAnimacion { get { return finAnimacion; } }
        public bool Visible { set { billBoard.SetVisible(value); } }

        public int GetFrameActualAnimacion { get { return frame; } }
        public void remueveObjeto() { billBoard.remueveObjeto(); }

        public void insertaObjeto() { billBoard.introduceObjeto(); }

        public Texture2D SetNewTextura { set { textura = value; } }

        public AnimacionBillboard(int id,SceneInterface sceneinterface,GraphicsDevice device, BillboardResource resource, Effect effect,Texture2D tex,SpriteBatch spriteBatch,Vector3 posicion,Vector3 escala)
        {
            
            finAnimacion = false;

            textura = tex;
           
            animacionPlay = new List<Animacion>();

            timeFrameAnimacion = 0;
            
            posicionVistaAnimacionActual = 0;

            billBoard = new Billboard(id,spriteBatch, tex, sceneinterface, device, resource, effect, posicion, escala);

        }

        /// <summary>
        /// Each call appends one entry, so callers add the eight views of animation 0 first, then
        /// the eight views of animation 1, and so on.
        /// </summary>
        public void AñadeAnimacion(int maxFrames, int primerFrame,TypeAnimacion typeAnimacion,float duracion)
        {
            Animacion anim=new Animacion();

            //No nos pintamos de máximo el último valor 
            anim.maxFrames = maxFrames;

            anim.primerFrame = primerFrame;

            anim.typeAnimacion = typeAnimacion;

            anim.tiempoAnimacion = duracion;

            animacionPlay.Add(anim);

        }

        public void Update(ISceneState scenestate,GameTime gametime,Vector3 posicion)
        {

             billBoard.Update(scenestate,gametime,posicion);


        }
        public void Update(ISceneState scenestate, GameTime gametime, Vector3 posicion, Vector3 rotacion)         {

            billBoard.Update(scenestate, gametime, posicion,rotacion);


        }

        /// <summary>
        /// Performs the same reset that nextFrameRender does by itself when the index changes.
        /// </summary>
        public void ResetAnimacion(int animacionActual)
        {
         
                if (animacionActual != animacionAntigua)
                {

                    finAnimacion = false;
                    animacionAntigua = animacionActual;
                    frame = 0;
                    sumaFrame = true;

                }
            
       }
        /// <summary>
        /// True while frame counts up and false while it counts down in looping animations.
        /// </summary>
        bool sumaFrame = true;

        public void actualizaTextura()
        {

            billBoard.IntroduceTextura(textura);

        }
        public void nextFrameRender(float time,int animacionActual, Vector3F oriJugador, Vector3F oriZombi)
        {

            //resetea
            if (animacionActual != animacionAntigua)
            {

                finAnimacion = false;
                animacionAntigua = animacionActual;
                frame = 0;
                sumaFrame = true;              

            }



            //asignando el tiempo a dormir
            if (timeFrameAnimacion == 0)
            {
                // Only set when the value is exactly zero, which holds on the first call, and the
                // duration comes from view 0 of the animation.
                timeFrameAnimacion = animacionPlay[animacionActual*8].tiempoAnimacion;
            }

            // Uses the frame before this call advances it, so a step only shows on the next call;
            // for example, primerFrame 12, frame 3 and a 512-pixel-high texture give fila 15 % 10
            // = 5 and columna 64 * 15 / 512 = 1 in integer division.
            fila = (animacionPlay[posicionVistaAnimacionActual + animacionActual*8].primerFrame + frame) % 10;

           //64 texturas por textura
            columna = (64 *(animacionPlay[posicionVistaAnimacionActual+animacionActual*8].primerFrame + frame)) / textura.Height;
           

                //el tiempo va pasando
                timeFrameAnimacion -= time;

            // Rotating the player orientation about Y by the zombie's heading measures the
            // player's direction against that heading; Atan2 gives -180 to 180 degrees, and the
            // eight 45-degree sectors below pick the view, with the 180 case wrapping both ends.
            float angleViaje = (float)Math.Atan2(oriZombi.Z, oriZombi.X);

            // Y-axis (pitch/heading) rotation
            QuaternionF quat = QuaternionF.CreateRotationY(angleViaje);

            //angle is positive to turn counter-clockwise, negative to turn clockwise
            oriJugador = quat.Rotate(oriJugador);

            float angleJugador = (float)Math.Atan2(oriJugador.Z, oriJugador.X);

            angleJugador = MathHelper.ToDegrees(angleJugador);

            //23º
            if (angleJugador >= -22.5 && angleJugador < 22.5)
            {

                posicionVistaAnimacionActual = 0;
            }
            //45º
            if (angleJugador >= 22.5 && angleJugador < 67.5)
            {

                posicionVistaAnimacionActual = 1;

            }
            //90º
            if (angleJugador >= 67.5 && angleJugador < 112.5)
            {

                posicionVistaAnimacionActual = 2;

            }
            //135º
            if (angleJugador >= 112.5 && angleJugador < 157.5)
            {

                posicionVistaAnimacionActual = 3;

            }

            //180º
            if (angleJugador >= 157.5 || angleJugador < -157.5)
            {

                posicionVistaAnimacionActual = 4;

            }
            //-135º
            if (angleJugador >= -157.5 && angleJugador < -112.5)
            {

                posicionVistaAnimacionActual = 5;

            }
            //-90º
            if (angleJugador >= -112.5 && angleJugador < -67.5)
            {

                posicionVistaAnimacionActual = 6;

            }

            //-45º
            if (angleJugador >= -67.5 && angleJugador < -22.5)
            {

                posicionVistaAnimacionActual = 7;

            }
            //solo se pinta de manera opcional
            if (animacionPlay[posicionVistaAnimacionActual+animacionActual*8].typeAnimacion != TypeAnimacion.UNICO)
            {

                if (timeFrameAnimacion < 0)
                {

                    //Una vez ha pasado X segundos cambiamos de frame
                    timeFrameAnimacion = animacionPlay[posicionVistaAnimacionActual + animacionActual * 8].tiempoAnimacion;

                    if (sumaFrame)
                    {
                        frame++;

                        // Ping-pong stepping: with maxFrames 4 the frames run 0,1,2,3, then 4
                        // becomes 2 and the direction flips, down through 1 to 0, then -1 becomes
                        // 1 and the count climbs again, so the end frames are not repeated.
                        if (frame > animacionPlay[posicionVistaAnimacionActual + animacionActual * 8].maxFrames - 1)
                        {

                            //darle la vuelta
                            frame = frame - 2;
                            sumaFrame = !sumaFrame;
                        }

                    }
                    else
                    {

                        frame--;

                        if (frame < 0)
                        {
                            frame = frame + 2;
                            sumaFrame = !sumaFrame;
                        }

                    }

                }





            }
            else
            {


                //Una vez ha pasado X segundos cambiamos de frame
                if (timeFrameAnimacion < 0)
                {

                    timeFrameAnimacion = animacionPlay[posicionVistaAnimacionActual + animacionActual * 8].tiempoAnimacion;

                    frame++;

                    // A one-shot animation stops on its last frame and raises finAnimacion; the
                    // timer keeps refilling, but frame stays at maxFrames - 1.
                    if (frame > animacionPlay[posicionVistaAnimacionActual + animacionActual * 8].maxFrames - 1)
                    {
                        finAnimacion = true;
                        frame--;

                    }
                }


            }

            // Sends the current texture, which SetNewTextura can replace, together with the row
            // and column computed before the frame step.
            billBoard.ActualizaTextura(textura, fila, columna);

        }


    }
}
