/*
 * Evaluates a template column whose value is an arithmetic formula over other columns of the same
 * template and numeric literals. Calcular runs three passes. GetTokens splits the formula text
 * into tokens. ParseTokens reorders them into postfix with the shunting-yard method and replaces
 * each column reference with that column's computed value. Calcular then folds the postfix list on
 * a value stack. Operators, built once in the constructor, supplies the symbols, precedence and
 * associativity that every pass uses, so it must be filled before any token is classified.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using ResourceProviders = Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ColumnaPlantillaCalculator
{
    public class ExpresionColumnaPlantillaCalculator : IColumnaPlantillaCalculator
    {

        /// <summary>
        /// Template whose ColumnasPlantilla list is searched to resolve the bracketed column names
        /// found in the formula.
        /// </summary>
        private PlantillaListadoDeCalculos Plantilla { get; set; }
        /// <summary>
        /// Column being calculated; its ExpresionColumnas holds the formula text that GetTokens
        /// splits.
        /// </summary>
        private ColumnaPlantilla Columna { get; set; }
        /// <summary>
        /// Not read here; it is passed on, with Plantilla and RepositoryFactory, to the calculator
        /// of each referenced column.
        /// </summary>
        private Sueldo Sueldo { get; set; }

        private IRepositoryFactory RepositoryFactory { get; set; }

        /// <summary>
        /// Supported binary operators with their precedence: + and - are 2, * and / are 3, ^ and %
        /// are 4. IsOperator and the precedence checks read only this list.
        /// </summary>
        private List<Operator> Operators { get; set; }
    
        public ExpresionColumnaPlantillaCalculator(PlantillaListadoDeCalculos plantilla, ColumnaPlantilla columna, 
            Sueldo sueldo, IRepositoryFactory irepositoryFactory)
        {
            Plantilla = plantilla;
            Columna = columna;
            Sueldo = sueldo;
            RepositoryFactory = irepositoryFactory;

            // Must run before Calcular, since tokenizing, parsing and evaluating all test tokens
            // against Operators.
            InitializeOperators();
        }

        public decimal Calcular()
        {
            // Column references are resolved inside ParseTokens, so postFixTokens holds only
            // numbers already turned into text, operators, and any parenthesis that had no match.
            IList<string> tokens = GetTokens();
            IList<string> postFixTokens = ParseTokens(tokens);

            // List used as a stack, with the last element as the top.
            IList<decimal> stack = new List<decimal>();
            decimal number = 0;
            foreach (string token in postFixTokens)
            {
                // Operand tokens were written by decimal.ToString in ParseTokens, so parsing them
                // back with the same current culture restores the value. A negative column value
                // such as "-5" is read as a number here, not as the minus operator.
                if (decimal.TryParse(token, out number))
                {
                    stack.Add(number);
                }
                else if (IsOperator(token))
                {
                    var ans = 0m;

                    switch (token)
                    {
                        case "+":
                            // stack[Count - 2] is the left operand and stack[Count - 1] the right
                            // one, so the postfix "8 3 -" gives 8 - 3 = 5.
                            ans = stack[stack.Count - 2] + stack[stack.Count - 1];
                            break;
                        case "-":
                            ans = stack[stack.Count - 2] - stack[stack.Count - 1];
                            break;
                        case "*":
                            ans = stack[stack.Count - 2] * stack[stack.Count - 1];
                            break;
                        case "/":
                            // Division by zero yields 0 instead of throwing.
                            ans = stack[stack.Count - 1] != 0 ? stack[stack.Count - 2] / stack[stack.Count - 1] : 0;
                            break;
                        case "%":
                            // Percentage of the left value: 200 % 15 gives 200 / 100 * 15 = 30,
                            // and a zero right value gives 0.
                            ans = stack[stack.Count - 1] != 0 ? stack[stack.Count - 2] / 100 * stack[stack.Count - 1] : 0;
                            break;
                        case "^":
                            // Computed in double, so the result can lose decimal precision.
                            // Convert.ToDecimal throws OverflowException when the power is outside
                            // decimal's range or is not a number.
                            ans = Convert.ToDecimal(Math.Pow(Convert.ToDouble(stack[stack.Count - 2]), Convert.ToDouble(stack[stack.Count - 1])));
                            break;
                        default:
                            {
                                throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabelWithColon("OperadorDesconocido") + " '" + token + "'.");
                            }

                    }


                    //Eliminar los 2 ultimos del plato y poner en el plato el resultado
                    stack.RemoveAt(stack.Count - 2);
                    // After the first RemoveAt the old top has moved down to Count - 1, so this
                    // call removes it. For [5, 3] both calls leave [], and then ans is pushed.
                    stack.RemoveAt(stack.Count - 1);
                    stack.Add(ans);
                }
                else
                {
                    // A parenthesis that reaches evaluation was left on the operator stack by
                    // ParseTokens because it had no matching ")".
                    if ("()".Contains(token))
                    {
                        throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("ParentesisDesiguales"));
                    }
                    else
                    {
                        throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCompilarExpresionTokenDesconocido") + " '" + token + "'.");
                    }
                }
            }

            // A well-formed expression leaves exactly one value; an empty formula, which has no
            // tokens, returns 0.
            if (stack.Count == 1)
            {
                return stack[0];
            }
            else
            {
                return 0;
            }
        }
    
        /// <summary>
        /// Converts infix tokens to postfix, resolving operands to numbers as they are met.
        /// Example: "(", "[Base]", "+", "100", ")", "/", "2", with Base computed as 500, gives
        /// "500", "100", "+", "2", "/", which Calcular evaluates to 300.
        /// </summary>
        private IList<string> ParseTokens(IList<string> tokens)
        {
            // Holds the value of each operand token: a column's computed value or a numeric
            // literal. Any other token is rejected.
            var operadorColumna = 0m;
            var OperatorStack = new Stack<string>();
            var Postfix = new List<string>();


            //ES la expresion con los operadores y variables ya distribuidos en formato postfijo
            foreach (var token in tokens)
            {
                //Si es operador lo metes en la pila
                if (IsOperator(token))
                {
                    //Aqui se extraen los operadores de la pila de operadores para meterlos en Postfix 
                    PopOperators(token, OperatorStack, Postfix);

                    // Pushed only after the waiting operators that bind at least as tightly have
                    // moved to Postfix through PopOperators.
                    OperatorStack.Push(token);
                }
                else if (token.Equals("("))
                { //Si no es operador comprueba si es parentesis abierto
                    // The "(" marker stops PopOperators, since OperatorFromString returns null for
                    // it.
                    OperatorStack.Push(token);
                }
                else if (token.Equals(")"))
                { //Si no es comprueba si la expresion es cerrar parentesis
                    //En caso flag ser operador sacas elementos de la pila de operadores hasta encontrar el parentesis de apertura
                    while (OperatorStack.Peek() != "(")
                    {
                        Postfix.Add(OperatorStack.Pop());
                    }
                    // Discards the matching "(" itself, so balanced parentheses never reach
                    // Postfix.
                    OperatorStack.Pop();
                }
                else
                {
                    // Si es un literal de un columna de plantilla aplicarle la formula
                    var columnaPlantilla =
                        Plantilla.ColumnasPlantilla.FirstOrDefault(
                            x => x.NombreColumna.FormatExpresionColumna() == token.Safe().FormatExpresionColumna().Replace("[", "").Replace("]", ""));


                    // A referenced column is calculated by a new ColumnaPlantillaCalculator with
                    // the same template, salary and repository factory, so a formula can build on
                    // other columns.
                    if (columnaPlantilla != null)
                        operadorColumna = new ColumnaPlantillaCalculator(Plantilla, columnaPlantilla, Sueldo,
                            RepositoryFactory).Calcular();
                    else if (!decimal.TryParse(token, NumberStyles.Number, CultureInfo.InvariantCulture, out operadorColumna))
                        throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCompilarExpresionTokenDesconocido") + " '" + token + "'.");

                    //Si no es comprueba si es literal lo metes en postfix
                    Postfix.Add(operadorColumna.ToString());
                }
            }

            // The remaining operators go out in stack order, the most recently pushed first.
            while (OperatorStack.Count > 0)
            {
                Postfix.Add(OperatorStack.Pop());
            }
            return Postfix;
        }

        /// <summary>
        /// Moves operators from the top of OperatorStack into Postfix while the top binds at least
        /// as tightly as token. It stops at "(" or when the stack is empty.
        /// </summary>
        private void PopOperators(string token, Stack<string> OperatorStack, List<string> Postfix)
        {
            var op = OperatorFromString(token);

            if (OperatorStack.Count == 0)
            {
                return;
            }

            // A ParseException raised while looking up a stack entry ends the popping silently and
            // leaves the rest of the stack in place.
            try
            {
                var topOp = OperatorFromString(OperatorStack.Peek());

                while (OperatorStack.Count > 0 && topOp != null && GreaterPrecedence(topOp, op))
                {
                    Postfix.Add(OperatorStack.Pop());
                    if (OperatorStack.Count == 0)
                    {
                        break;
                    }

                    topOp = OperatorFromString(OperatorStack.Peek());
                }
            }
            catch (ParseException)
            {
            }
        }

        /// <summary>
        /// Returns the matching Operator. It returns null for "(" so callers can treat it as a
        /// barrier, and throws ParseException for anything else.
        /// </summary>
        private Operator OperatorFromString(string s)
        {
            var op = Operators.FirstOrDefault(x => x.Representation == s);
            if (op != null)
                return op;

            if (s == "(")
                return null;

            throw new ParseException(string.Format(ResourceProviders.ResourceProviderFactory.TranslateLabel("UnknowOperator"), s));
        }

        /// <summary>
        /// Splits the formula into bracketed column names, numeric literals, operators and
        /// parentheses. Other characters that belong to no column are dropped.
        /// </summary>
        private IList<string> GetTokens()
        {
            IList<string> expression = new List<string>();
            // strLiteral and strColumna gather a number or a bracketed name across several
            // characters; at most one of them is non-empty at a time.
            var strLiteral = string.Empty;
            var strColumna = string.Empty;

            var formula = Columna.ExpresionColumnas.FormatExpresionColumna();

            for (int i = 0; i < formula.Length; i++)
            {
                if (IsVariable(formula[i].ToString()) && string.IsNullOrEmpty(strLiteral))
                {
                    // A name starts at "[" and then takes every character that passes IsVariable,
                    // up to the one that adds "]", when the whole bracketed name becomes one
                    // token. Spaces and operator signs other than % inside the brackets are
                    // skipped, so "[Base 1]" yields "[Base1]".
                    if ((string.IsNullOrEmpty(strColumna) && formula[i] == '[') || (!string.IsNullOrEmpty(strColumna) && (strColumna.Contains("[") || strColumna.Contains("]"))))
                    {
                        strColumna += formula[i].ToString();

                        if (!strColumna.Contains("]"))
                            continue;

                        expression.Add(strColumna);
                        strColumna = string.Empty;
                        continue;
                    }

                }

                // Digits and dots outside a name build a numeric literal, which ParseTokens later
                // parses with the invariant culture.
                if (string.IsNullOrEmpty(strColumna) && (char.IsDigit(formula[i]) || formula[i] == '.'))
                {
                    strLiteral += formula[i].ToString();
                    continue;
                }

                // An operator outside a name, or any parenthesis, closes a pending literal or name
                // and becomes its own token. Letters, spaces and other characters outside brackets
                // reach no branch and are dropped.
                if ((IsOperator(formula[i].ToString()) && !strColumna.Contains("[") && !strColumna.Contains("]")) || (IsOperator(formula[i].ToString()) && strColumna.Contains("[") && strColumna.Contains("]")) || "()".Contains(formula[i].ToString()))
                {
                    if (!string.IsNullOrEmpty(strLiteral))
                    {
                        expression.Add(strLiteral);
                        strLiteral = string.Empty;
                    }

                    if (!string.IsNullOrEmpty(strColumna))
                    {
                        expression.Add(strColumna);
                        strColumna = string.Empty;
                    }

                    expression.Add(formula[i].ToString());
                }
            }


            // Flushes a literal or name still pending when the formula ends, such as the trailing
            // 2 in "[Base]/2".
            if (!string.IsNullOrEmpty(strLiteral))
                expression.Add(strLiteral);

            if (!string.IsNullOrEmpty(strColumna))
                expression.Add(strColumna);

            return expression;
        }

        private bool IsOperator(string s)
        {
            return Operators.Any(x => x.Representation == s);
        }

        private void InitializeOperators()
        {
            Operators = new List<Operator>();
            Operators.Add(new Operator("+", 2, Associativities.Left));
            Operators.Add(new Operator("-", 2, Associativities.Left));
            Operators.Add(new Operator("*", 3, Associativities.Left));
            Operators.Add(new Operator("/", 3, Associativities.Left));
            Operators.Add(new Operator("^", 4, Associativities.Right));
            // % shares the top precedence with ^ but is left-associative.
            Operators.Add(new Operator("%", 4, Associativities.Left));
        }

        private bool IsVariable(string s)
        {
            // Case-insensitive membership test against a fixed set: digits, Latin and accented
            // letters, "_", "%", ".", parentheses, and the square brackets of the literal itself,
            // which the name-start check in GetTokens relies on.
            return ("[0123456789abcdefghijklmnñopqrstuvwxyzáéíóúäëïöüàèìòù_%.()]").ToUpper().Contains(s.ToUpper());
        }

        private static bool GreaterPrecedence(Operator a, Operator b)
        {
            // True when a, already on the stack, must be output before b is pushed: a has higher
            // precedence, or equal precedence with b left-associative. So 8 - 3 - 2 becomes (8 -
            // 3) - 2 = 3, while 2 ^ 3 ^ 2 keeps both ^ stacked and gives 2 ^ 9 = 512.
            return a.Precedence > b.Precedence || (a.Precedence == b.Precedence && b.Associativity == Associativities.Left);
        }
    }
}
