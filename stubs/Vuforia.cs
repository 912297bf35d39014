// Stand-in: no es Vuforia. Una sustitución mínima de los miembros de Vuforia que llaman los
// scripts, más los pocos que el ejemplo (example/) necesita para hacer la parte de la cámara.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface IVirtualButtonEventHandler
    {
        void OnButtonPressed(VirtualButtonAbstractBehaviour vb);
        void OnButtonReleased(VirtualButtonAbstractBehaviour vb);
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class VirtualButton
    {
        public bool enabled { get; private set; } = true;

        public void SetEnabled(bool enabled) => this.enabled = enabled;
    }

    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
    {
        private readonly List<IVirtualButtonEventHandler> handlers = new List<IVirtualButtonEventHandler>();

        public string VirtualButtonName { get; set; }
        public VirtualButton VirtualButton { get; } = new VirtualButton();

        //el botón solo dispara con el componente y el VirtualButton encendidos; SetActive no cuenta
        public bool fires => enabled && VirtualButton.enabled;

        public void RegisterEventHandler(IVirtualButtonEventHandler handler) => handlers.Add(handler);

        //una mano cubre el botón y lo vuelve a descubrir
        public void Cover()
        {
            if (!fires) return;
            foreach (IVirtualButtonEventHandler handler in handlers) handler.OnButtonPressed(this);
            foreach (IVirtualButtonEventHandler handler in handlers) handler.OnButtonReleased(this);
        }
    }

    public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
    {
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public Status status { get; private set; } = Status.NOT_FOUND;

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

        //un cambio de estado avisa a cada handler con el estado anterior y el nuevo
        public void SetStatus(Status newStatus)
        {
            Status previousStatus = status;
            status = newStatus;
            if (previousStatus == newStatus) return;
            foreach (ITrackableEventHandler handler in handlers) handler.OnTrackableStateChanged(previousStatus, newStatus);
        }
    }
}
