using UnityEngine;

/**
 * The type of a game request.
 */
public enum GPGameRequestType {
    /**
     * Indicates that this request is a "gift" (e.g., an extra life, a gold coin, etc).
     * These requests can typically be automatically granted when the recipient accepts
     * the request.
     */
    TYPE_GIFT = 1,
    
    /**
     * Indicates that this request is a "wish" -- a request for the recipient to send
     * the requester an item of some kind. The recipient must manually fulfill
     * such a request, so it needs to be handled differently in the game UI.
     */
    TYPE_WISH = 2    
};
